// Stand-in for the WDMS web server's database (not in this repository): documents are kept as
// JSON files under the data folder, exactly as they were sent (dates stay the strings the client
// sent).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WdmsServer
{
    /// <summary>
    /// Reads and writes JSON documents by path relative to the data folder. Layout:
    /// users.json, serverinfo.json, clientcommands.json, tokens.json, logentries.json,
    /// users/{userID}/assignedwells.json, wells/{wellID}/{well,welloffsets,operatorcontacts,
    /// directionaldrillercontacts}.json, offsets/{offsetID}/offset.json,
    /// laterals/{lateralID}/{lateral,&lt;list&gt;}.json (+ blobs/, documents/, uploads/),
    /// curvedata/{curveID}.json.
    /// </summary>
    public class JsonStore
    {
        public JsonStore(string root)
        {
            Root = root;
        }

        public string Root { get; }

        public string FullPath(string relativePath)
        {
            return Path.Combine(Root, relativePath.Replace('/', Path.DirectorySeparatorChar));
        }

        /// <summary>Null when the file does not exist.</summary>
        public JToken Read(string relativePath)
        {
            var path = FullPath(relativePath);
            if (!File.Exists(path))
                return null;
            return Parse(File.ReadAllText(path, Encoding.UTF8));
        }

        /// <summary>An empty array when the file does not exist.</summary>
        public JArray ReadList(string relativePath)
        {
            return Read(relativePath) as JArray ?? new JArray();
        }

        public void Write(string relativePath, JToken document)
        {
            var path = FullPath(relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Written to a temporary file first so a crash never leaves half a document.
            var temp = path + ".tmp";
            File.WriteAllText(temp, document.ToString(Formatting.Indented), new UTF8Encoding(false));
            if (File.Exists(path))
                File.Delete(path);
            File.Move(temp, path);
        }

        public T ReadAs<T>(string relativePath)
        {
            var path = FullPath(relativePath);
            if (!File.Exists(path))
                return default(T);
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path, Encoding.UTF8));
        }

        public void WriteAs<T>(string relativePath, T value)
        {
            Write(relativePath, JToken.FromObject(value));
        }

        public void Delete(string relativePath)
        {
            var path = FullPath(relativePath);
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>Names of the sub-folders of a folder, empty when it does not exist.</summary>
        public IEnumerable<string> Folders(string relativePath)
        {
            var path = FullPath(relativePath);
            if (!Directory.Exists(path))
                return Enumerable.Empty<string>();
            return Directory.GetDirectories(path).Select(Path.GetFileName);
        }

        /// <summary>
        /// Replaces each record whose id property matches an incoming one and appends the rest, in
        /// the order given.
        /// </summary>
        public void Upsert(string relativePath, JArray incoming, string idProperty)
        {
            UpsertInto(relativePath, ReadList(relativePath), incoming, idProperty);
        }

        /// <summary>
        /// As Upsert, into the list the caller has already read from the path; the list is written
        /// back there.
        /// </summary>
        public void UpsertInto(string relativePath, JArray list, JArray incoming, string idProperty)
        {
            // Where each id is first found in the list; a replaced record keeps its id and place.
            var index = new Dictionary<Guid, int>();
            for (var i = 0; i < list.Count; i++)
            {
                var id = list[i] is JObject stored ? IdOf(stored, idProperty) : null;
                if (id != null && !index.ContainsKey(id.Value))
                    index[id.Value] = i;
            }
            foreach (var record in incoming.OfType<JObject>())
            {
                var id = IdOf(record, idProperty);
                int at;
                if (id != null && index.TryGetValue(id.Value, out at))
                    list[at].Replace(record);
                else
                {
                    list.Add(record);
                    if (id != null)
                        index[id.Value] = list.Count - 1;
                }
            }
            Write(relativePath, list);
        }

        /// <summary>Removes the records whose property equals the id; returns how many went.</summary>
        public int RemoveWhere(string relativePath, string property, Guid id)
        {
            var list = Read(relativePath) as JArray;
            if (list == null)
                return 0;
            var doomed = list.OfType<JObject>().Where(r => IdOf(r, property) == id).ToList();
            foreach (var record in doomed)
                record.Remove();
            if (doomed.Count > 0)
                Write(relativePath, list);
            return doomed.Count;
        }

        /// <summary>The property read as a Guid, null when missing or not a Guid.</summary>
        public static Guid? IdOf(JObject record, string property)
        {
            var token = record.GetValue(property, StringComparison.OrdinalIgnoreCase);
            Guid id;
            if (token == null || token.Type == JTokenType.Null || !Guid.TryParse(token.ToString(), out id))
                return null;
            return id;
        }

        /// <summary>Parses JSON without turning date strings into dates, so they are served back unchanged.</summary>
        public static JToken Parse(string json)
        {
            using (var reader = new JsonTextReader(new StringReader(json)))
            {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                return JToken.ReadFrom(reader);
            }
        }
    }
}
