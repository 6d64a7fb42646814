/*
 * Stores one executable's id, display name and custom actions as a data contract. Clone copies the
 * actions deeply.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
namespace Cyteno.Emaroo.Configuration;

[Serializable]
[DataContract]
public class ExecutableConfiguration
{
	[DataMember(Name = "id", Order = 0)]
	public string Id { get; set; }

	[DataMember(Name = "displayName", Order = 1)]
	public string DisplayName { get; set; }

	[DataMember(Name = "customActions", Order = 2)]
	public CustomActionConfiguration[] CustomActions { get; set; }

	public ExecutableConfiguration Clone()
	{
		return new ExecutableConfiguration
		{
			Id = Id,
			DisplayName = DisplayName,
			CustomActions = CustomActions.Select((CustomActionConfiguration customAction) => customAction.Clone()).ToArray()
		};
	}
}
