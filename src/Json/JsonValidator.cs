/*
 * Tries to deserialize a JSON string into a T and reports the outcome as a bool rather than an
 * exception, handing back either the object or an error message through out parameters.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Cyteno.Emaroo.Json
{
    public static class JsonValidator
    {
        [DebuggerStepThrough]
        public static bool IsValid<T>(string json, out string error, out T result)
        {
            try
            {
                // The string is turned into UTF-16 bytes for the serializer to read; a null json
                // makes GetBytes throw, which lands in the general catch and yields false.
                using (var stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
                {
                    var serializer = JsonSerializers.GetSerializer(typeof(T));

                    result = (T)serializer.ReadObject(stream);

                    // A null result, such as from the literal JSON null, is turned into a failure
                    // with the message "Unexpected result", so a true return always comes with a
                    // non-null result.
                    if (result == null)
                        throw new Exception("Unexpected result");
                }

                error = String.Empty;
            }
            catch (SerializationException ex)
            {
                // The inner exception's message is preferred because it usually names the actual
                // parse problem; otherwise a fixed message is used.
                if (ex.InnerException != null)
                    error = ex.InnerException.Message;
                else
                    error = "Invalid configuration";

                result = default(T);
                return false;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                result = default(T);
                return false;
            }

            return true;
        }
    }
}
