/*
 * Serializes and deserializes values as JSON for Giraffe through a shared Newtonsoft serializer,
 * always buffering the data in a MemoryStream. Writing runs SerializeToStreamAsync, then
 * WriteSerializedAsync, WriteJsonAsync and SerializeAndCopyAsync, each adding one writer layer
 * over the buffer. Reading copies the whole input into a buffer, then runs ReadMemoryStreamAsync
 * and ReadJsonAsync. Every layer sits in a Ply tryFinally, so if a step throws, the layers are
 * still disposed from the innermost outward.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

namespace Renvato
{
    public static partial class Extensions
    {
        public static Newtonsoft.Json.JsonSerializerSettings SerializerSettings { get { return JsonSerializerHolder.CompactJsonSettings; } }
        public static Newtonsoft.Json.JsonSerializer serializer { get { return JsonSerializerHolder.Serializer; } }

        public class FSharpLuJsonSerializer : Giraffe.Json.ISerializer
        {
            Task Giraffe.Json.ISerializer.SerializeToStreamAsync<T>(T x, Stream stream)
            {
                // runAsTask runs the Ply chain and turns its Unit result into the Task that
                // Giraffe expects.
                return Ply.TplPrimitives.runAsTask<Unit>(FSharpFunc<Unit, Ply.Ply<Unit>>.FromConverter(unitVar =>
                {
                    MemoryStream memoryStream = new MemoryStream();
                    // The buffer is disposed in the finally step, so it is released even when
                    // serialization or the copy throws.
                    return Ply.TplPrimitives.tryFinally<Unit>(
                        FSharpFunc<Unit, Ply.Ply<Unit>>.FromConverter(unitVar0 => Extensions.WriteSerializedAsync<T>(x, stream, memoryStream)),
                        FSharpFunc<Unit, Unit>.FromConverter(unitVar0 => { memoryStream.Dispose(); return null; }));
                }));
            }

            async Task<T> Giraffe.Json.ISerializer.DeserializeAsync<T>(Stream stream)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // The whole body is read into memory before parsing starts, so the JSON reader
                    // never reads from the source stream directly.
                    await stream.CopyToAsync(memoryStream);
                    return await Ply.TplPrimitives.runAsTask<T>(FSharpFunc<Unit, Ply.Ply<T>>.FromConverter(unitVar => Extensions.ReadMemoryStreamAsync<T>(memoryStream, null)));
                }
            }
        }

        internal static Ply.Ply<Unit> WriteJsonAsync<T>(T x, Stream stream, MemoryStream memoryStream, StreamWriter streamWriter)
        {
            JsonTextWriter jsonTextWriter = new JsonTextWriter(streamWriter);
            return Ply.TplPrimitives.tryFinally<Unit>(
                FSharpFunc<Unit, Ply.Ply<Unit>>.FromConverter(unitVar0 => SerializeAndCopyAsync<T>(x, stream, memoryStream, jsonTextWriter)),
                FSharpFunc<Unit, Unit>.FromConverter(unitVar0 => { ((IDisposable)jsonTextWriter).Dispose(); return null; }));
        }

        /// <summary>
        /// Serializes into the buffer, then copies the buffer to the target stream.
        /// </summary>
        internal static Ply.Ply<Unit> SerializeAndCopyAsync<T>(T x, Stream stream, MemoryStream memoryStream, JsonTextWriter jsonTextWriter)
        {
            serializer.Serialize(jsonTextWriter, x);
            // The JsonTextWriter and the StreamWriter both buffer text. Without this flush, the
            // end of the JSON could still be in memory and missing from the buffer when the copy
            // starts.
            jsonTextWriter.Flush();
            // Writing leaves the position at the end of the buffer, so without rewinding the copy
            // would send zero bytes.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            memoryStream.CopyToAsync(stream).GetAwaiter().GetResult();
            return new Ply.Ply<Unit>(null);
        }

        internal static Ply.Ply<Unit> WriteSerializedAsync<T>(T x, Stream stream, MemoryStream memoryStream)
        {
            // UTF8Encoding(false) writes no byte order mark, so the output begins directly with
            // the JSON text.
            StreamWriter streamWriter = new StreamWriter(memoryStream, new UTF8Encoding(false));
            return Ply.TplPrimitives.tryFinally<Unit>(
                FSharpFunc<Unit, Ply.Ply<Unit>>.FromConverter(unitVar0 => WriteJsonAsync<T>(x, stream, memoryStream, streamWriter)),
                FSharpFunc<Unit, Unit>.FromConverter(unitVar0 => { streamWriter.Dispose(); return null; }));
        }

        internal static Ply.Ply<T> ReadJsonAsync<T>(StreamReader streamReader)
        {
            JsonTextReader jsonTextReader = new JsonTextReader(streamReader);
            return Ply.TplPrimitives.tryFinally<T>(
                FSharpFunc<Unit, Ply.Ply<T>>.FromConverter(unitVar0 => new Ply.Ply<T>(serializer.Deserialize<T>(jsonTextReader))),
                FSharpFunc<Unit, Unit>.FromConverter(unitVar0 => { ((IDisposable)jsonTextReader).Dispose(); return null; }));
        }

        internal static Ply.Ply<T> ReadMemoryStreamAsync<T>(MemoryStream memoryStream, Unit unit)
        {
            // The copy on the calling side leaves the position at the end, so without this the
            // reader would see empty input.
            memoryStream.Seek(0L, SeekOrigin.Begin);
            StreamReader streamReader = new StreamReader(memoryStream);
            return Ply.TplPrimitives.tryFinally<T>(
                FSharpFunc<Unit, Ply.Ply<T>>.FromConverter(unitVar0 => ReadJsonAsync<T>(streamReader)),
                FSharpFunc<Unit, Unit>.FromConverter(unitVar0 => { streamReader.Dispose(); return null; }));
        }
    }
}
