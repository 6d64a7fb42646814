/*
 * Data-contract record of an executable hidden from the list, identified by id with a display
 * name; Clone copies both strings.
 */
using System;
using System.Runtime.Serialization;
namespace Cyteno.Emaroo.Configuration;

[Serializable]
[DataContract]
public class HiddenExecutableConfiguration
{
	[DataMember(Name = "id", Order = 0)]
	public string Id { get; set; }

	[DataMember(Name = "displayName", Order = 1)]
	public string DisplayName { get; set; }

	public HiddenExecutableConfiguration()
	{
	}

	public HiddenExecutableConfiguration(string id, string displayName)
	{
		Id = id;
		DisplayName = displayName;
	}

	public HiddenExecutableConfiguration Clone()
	{
		return new HiddenExecutableConfiguration
		{
			Id = Id,
			DisplayName = DisplayName
		};
	}
}
