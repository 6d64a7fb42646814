/*
 * Converts objects to and from JSON with DataContractJsonSerializer, building at most one
 * serializer per type and reusing it from a shared dictionary. FromJson and ToJson both get their
 * serializer from GetSerializer. When Readable formatting is requested, ToJson passes its output
 * to JsonFormatter.Format to indent it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Cyteno.Emaroo.Json
{
	/// <remarks>
	/// 
	/// https://stackoverflow.com/a/16628466
	/// https://msdn.microsoft.com/en-us/library/system.text.encoding_methods(v=vs.110).aspx
	/// https://stackoverflow.com/q/32538738
	/// https://stackoverflow.com/a/16869114/179311
	/// https://www.newtonsoft.com/json
	/// https://stackoverflow.com/a/6323877
	/// https://stackoverflow.com/a/11106828
	/// https://stackoverflow.com/a/4963130
	/// https://stackoverflow.com/a/3087929
	/// </remarks>
	public static class JsonSerializers
	{
		/// <summary>
		/// Cache of one serializer per type, locked while it is read or filled.
		/// </summary>
		static readonly Dictionary<Type, DataContractJsonSerializer> s_dataContractJsonSerializersByType
			= new Dictionary<Type, DataContractJsonSerializer>();

		public static DataContractJsonSerializer GetSerializer(Type dataType)
		{
			DataContractJsonSerializer result;
			// The lock covers both the lookup and the insertion, so two threads asking for the
			// same new type cannot both build and store a serializer.
			lock (s_dataContractJsonSerializersByType)
			{
				if (!s_dataContractJsonSerializersByType.TryGetValue(dataType, out result))
				{
					result = new DataContractJsonSerializer(dataType);
					s_dataContractJsonSerializersByType[dataType] = result;
				}
			}
			return result;
		}

		public static T FromJson<T>(string json)
		{
			// The string becomes UTF-16 bytes for the serializer to read, so a null json throws
			// before any serializer is fetched.
			using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
			{
				var result = (T)GetSerializer(typeof(T)).ReadObject(stream);
				// A null result, for example from the JSON literal null read into a reference
				// type, becomes an exception instead of being returned.
				return (result != null ? result : throw new Exception("Unexpected result"));
			}
		}

		public static string ToJson<T>(T instance, JsonFormatting formatting)
		{
			string json;
			using (var stream = new MemoryStream())
			{
				GetSerializer(typeof(T)).WriteObject(stream, instance);
				// WriteObject leaves the stream position at the end, so the stream is rewound
				// before the reader decodes the written bytes as text.
				stream.Seek(0, SeekOrigin.Begin);

				using (var reader = new StreamReader(stream))
				{
					json = reader.ReadToEnd();
				}
			}

			return formatting == JsonFormatting.Readable ? JsonFormatter.Format(json) : json;
		}
	}
}
