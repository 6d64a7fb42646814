/*
 * Holds the alternative merge steps offered for one item (add, ignore, keep, update, replace) as a
 * bindable view model. It exposes the steps as a sequence, tracks which one is chosen and reports
 * its indentation through ICustomIndentation.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cyteno.Emaroo.ViewModels;

namespace Cyteno.Emaroo.Configuration
{
	public class ConfigurationMergeStepAlternatives : ViewModel, IEnumerable<ConfigurationMergeStep>, ICustomIndentation
	{
		private double _desiredIndendation = 62;

		public double GetIndentation() => DesiredIndendation;

		public double DesiredIndendation
		{
			get { return _desiredIndendation; }
			set { SetValue(ref _desiredIndendation, value); }
		}

		public AddConfigurationMergeStep Add { get; set; }
		public IgnoreConfigurationMergeStep Ignore { get; set; }
		public KeepConfigurationMergeStep Keep { get; set; }
		public UpdateConfigurationMergeStep Update { get; set; }
		public ReplaceConfigurationMergeStep Replace { get; set; }

		/// <summary>
		/// Counts the non-null slots, so it is true only when two or more alternatives exist.
		/// </summary>
		public bool HasMultipleMergeSteps => (Add != null ? 1 : 0) + (Ignore != null ? 1 : 0) + (Keep != null ? 1 : 0) + (Update != null ? 1 : 0) + (Replace != null ? 1 : 0) > 1;
		public bool HasAtLeastOneMergeStep => Add != null || Ignore != null || Keep != null || Update != null || Replace != null;

		/// <summary>
		/// Yields in the order Add, Ignore, Update, Replace, Keep, not in property order; this
		/// order decides the default selection.
		/// </summary>
		public IEnumerator<ConfigurationMergeStep> GetEnumerator()
		{
			if (Add != null) yield return Add;
			if (Ignore != null) yield return Ignore;
			if (Update != null) yield return Update;
			if (Replace != null) yield return Replace;
			if (Keep != null) yield return Keep;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		private ConfigurationMergeStep _selectedStep;

		public ConfigurationMergeStep SelectedStep
		{
			get
			{
				// Lazily picks the first step in enumeration order, e.g. Ignore when Add is null.
				// This bypasses SetValue, so no change handler runs. With no steps it stays null
				// and is recomputed on each read.
				if (_selectedStep == null)
				{
					_selectedStep = this.FirstOrDefault(step => step != null);
				}
				return _selectedStep;
			}
			set { SetValue(ref _selectedStep, value, HandleSelectedStepChanged); }
		}

		private void HandleSelectedStepChanged()
		{
			OnSelectedStepChanged();
		}

		/// <summary>
		/// Empty hook that subclasses override to react after SelectedStep is set.
		/// </summary>
		protected virtual void OnSelectedStepChanged()
		{
		}
	}
}
