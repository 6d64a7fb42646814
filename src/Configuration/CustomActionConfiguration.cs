/*
 * Describes one custom action and keeps it in two forms: a data-contract JSON form that is
 * upgraded after reading, and a compact binary form. The binary form is written by WriteTo and
 * read back by From in the same field order. It starts with a version byte, then 16 GUID bytes, an
 * Int64 timestamp, and strings prefixed with their byte length. OnSerializing turns blank optional
 * strings into null before JSON output, so members marked EmitDefaultValue = false are left out.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Cyteno.Emaroo.Helpers;
using Cyteno.Emaroo.Json;
namespace Cyteno.Emaroo.Configuration;

[Serializable]
[DataContract]
public class CustomActionConfiguration
{
	public const string Emaroo3Version = "3";

	public const string Emaroo4Version = "4";

	/// <summary>
	/// The version byte that leads the compact binary form.
	/// </summary>
	private const byte _CompactFormatVersion = 1;

	private const int _GuidBytesCount = 16;

	/// <summary>
	/// Default SupportedItemKind given by the constructor to every new instance.
	/// </summary>
	private static readonly string s_anyItemKind = "Any".ToLower();

	[DataMember(EmitDefaultValue = true, Name = "id", Order = 0)]
	public string Id { get; set; }

	private byte[] GetIdBytes()
	{
		// Guid.Parse throws if Id is not GUID text. ToByteArray yields exactly 16 bytes, which
		// From reads back with _GuidBytesCount.
		return Guid.Parse(Id).ToByteArray();
	}

	private void SetIdBytes(byte[] bytes)
	{
		// The "D" format matches GetNewId, so ids read back from binary have the same text shape
		// as new ones.
		Id = new Guid(bytes).ToString("D");
	}

	[DataMember(EmitDefaultValue = true, Name = "timestamp", Order = 1)]
	public string Timestamp { get; set; }

	private long GetTimestampAsLong()
	{
		return TimestampHelper.ToLong(Timestamp);
	}

	private void SetTimestampAsLong(long timestamp)
	{
		Timestamp = TimestampHelper.FromLong(timestamp);
	}

	[DataMember(EmitDefaultValue = true, Name = "displayName", Order = 2)]
	public string DisplayName { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "executablePath", Order = 3)]
	public string ExecutablePath { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "arguments", Order = 4)]
	public string Arguments { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "workingDirectory", Order = 5)]
	public string WorkingDirectory { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "runAsAdministrator", Order = 6)]
	public bool RunAsAdministrator { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "keepWindowOpen", Order = 7)]
	public bool KeepWindowOpen { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "supportedItemKind", Order = 8)]
	public string SupportedItemKind { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "minVersion", Order = 9)]
	public string MinVersion { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "tooltipTitle", Order = 10)]
	public string TooltipTitle { get; set; }

	[DataMember(EmitDefaultValue = false, Name = "tooltipDescription", Order = 11)]
	public string TooltipDescription { get; set; }

	[OnSerializing]
	private void OnSerializing(StreamingContext context)
	{
		// Whitespace-only values are normalized on the instance itself. DisplayName becomes empty,
		// because it is always emitted; the optional strings become null so they are omitted.
		DisplayName = (string.IsNullOrWhiteSpace(DisplayName) ? string.Empty : DisplayName);
		ExecutablePath = (string.IsNullOrWhiteSpace(ExecutablePath) ? null : ExecutablePath);
		Arguments = (string.IsNullOrWhiteSpace(Arguments) ? null : Arguments);
		WorkingDirectory = (string.IsNullOrWhiteSpace(WorkingDirectory) ? null : WorkingDirectory);
		MinVersion = (string.IsNullOrWhiteSpace(MinVersion) ? null : MinVersion);
		TooltipTitle = (string.IsNullOrWhiteSpace(TooltipTitle) ? null : TooltipTitle);
		TooltipDescription = (string.IsNullOrWhiteSpace(TooltipDescription) ? null : TooltipDescription);
	}

	/// <summary>
	/// Every new instance gets a fresh GUID id, the current timestamp, the "any" kind and
	/// MinVersion "3". From relies on these values when the version byte does not match.
	/// </summary>
	public CustomActionConfiguration()
	{
		DisplayName = string.Empty;
		Timestamp = TimestampHelper.GetTimestamp();
		Id = GetNewId();
		SupportedItemKind = s_anyItemKind;
		MinVersion = Emaroo3Version;
	}

	public static string GetNewId()
	{
		return Guid.NewGuid().ToString("D");
	}

	public static CustomActionConfiguration FromJson(string json)
	{
		CustomActionConfiguration customActionConfiguration = JsonSerializers.FromJson<CustomActionConfiguration>(json);
		// A single-action import goes through the same object upgrade as FromJson on the whole
		// settings, but skips text upgrade and validation.
		ConfigurationUpgrade.UpgradeIfNecessary(customActionConfiguration, TimestampHelper.GetTimestamp());
		return customActionConfiguration;
	}

	public string ToJson(JsonFormatting formatting)
	{
		return JsonSerializers.ToJson(this, formatting);
	}

	public CustomActionConfiguration Clone()
	{
		// The generated Id and Timestamp are overwritten, so the clone keeps the source's identity
		// and time.
		return new CustomActionConfiguration
		{
			Id = Id,
			Timestamp = Timestamp,
			DisplayName = DisplayName,
			ExecutablePath = ExecutablePath,
			Arguments = Arguments,
			WorkingDirectory = WorkingDirectory,
			RunAsAdministrator = RunAsAdministrator,
			KeepWindowOpen = KeepWindowOpen,
			SupportedItemKind = SupportedItemKind,
			MinVersion = MinVersion,
			TooltipTitle = TooltipTitle,
			TooltipDescription = TooltipDescription
		};
	}

	public void WriteTo(BinaryWriter writer)
	{
		// From compares this first byte with _CompactFormatVersion before reading anything else.
		writer.Write(_CompactFormatVersion);
		writer.Write(GetIdBytes());
		writer.Write(GetTimestampAsLong());
		WriteString(writer, DisplayName);
		WriteString(writer, ExecutablePath);
		WriteString(writer, Arguments);
		WriteString(writer, WorkingDirectory);
		// KeepWindowOpen is written before RunAsAdministrator, unlike the property order; From
		// reads them in this same order.
		writer.Write(KeepWindowOpen);
		writer.Write(RunAsAdministrator);
		WriteString(writer, SupportedItemKind);
		WriteString(writer, MinVersion);
		WriteString(writer, TooltipTitle);
		WriteString(writer, TooltipDescription);
	}

	private static void WriteString(BinaryWriter writer, string text)
	{
		// Null and empty are both written with length 0. Characters are removed from the end until
		// the UTF-8 size is 65535 bytes or less, so the length fits the ushort prefix. For
		// example, 70000 ASCII characters become the first 65535.
		text = (string.IsNullOrEmpty(text) ? string.Empty : text);
		while (Encoding.UTF8.GetByteCount(text) > ushort.MaxValue)
		{
			text = text.Substring(0, text.Length - 1);
		}
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		// The prefix is the byte count, not the character count; for multi-byte UTF-8 text the two
		// differ.
		writer.Write((ushort)bytes.Length);
		if (bytes.Length != 0)
		{
			writer.Write(bytes);
		}
	}

	private static string ReadString(BinaryReader reader)
	{
		ushort length = reader.ReadUInt16();
		// Length 0 reads back as null, so an empty DisplayName written by WriteTo comes back as
		// null.
		if (length == 0)
		{
			return null;
		}
		byte[] bytes = reader.ReadBytes(length);
		return Encoding.UTF8.GetString(bytes);
	}

	public static CustomActionConfiguration From(BinaryReader reader)
	{
		CustomActionConfiguration customActionConfiguration = new CustomActionConfiguration();
		// If the version byte differs, only that byte is consumed and the instance keeps its
		// constructor defaults, including a new id.
		if (reader.ReadByte() == _CompactFormatVersion)
		{
			customActionConfiguration.SetIdBytes(reader.ReadBytes(_GuidBytesCount));
			customActionConfiguration.SetTimestampAsLong(reader.ReadInt64());
			customActionConfiguration.DisplayName = ReadString(reader);
			customActionConfiguration.ExecutablePath = ReadString(reader);
			customActionConfiguration.Arguments = ReadString(reader);
			customActionConfiguration.WorkingDirectory = ReadString(reader);
			customActionConfiguration.KeepWindowOpen = reader.ReadBoolean();
			customActionConfiguration.RunAsAdministrator = reader.ReadBoolean();
			customActionConfiguration.SupportedItemKind = ReadString(reader);
			customActionConfiguration.MinVersion = ReadString(reader);
			customActionConfiguration.TooltipTitle = ReadString(reader);
			customActionConfiguration.TooltipDescription = ReadString(reader);
		}
		return customActionConfiguration;
	}
}
