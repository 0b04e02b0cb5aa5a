// Stand-in for the WDMS web server (not in this repository): the api/v1 routes LatNavNet (021)
// calls through 002's RestData/RestClientService. It keeps what it is given and serves it back;
// it never grants a licence.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using DRANEREL.Rest.Model.Transfer;
using DRANEREL.Rest.Model.Well;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WdmsServer
{
    /// <summary>What a route answers: JSON, raw bytes or an empty body.</summary>
    public class Reply
    {
        public int Status { get; set; } = 200;
        public JToken Json { get; set; }
        public byte[] Bytes { get; set; }
        public string ContentType { get; set; }
        /// <summary>Printed on the console after the request line.</summary>
        public string Note { get; set; }

        public static Reply Ok(JToken json = null) => new Reply { Json = json };
        public static Reply Message(int status, string message) =>
            new Reply { Status = status, Json = new JObject { ["Message"] = message }, Note = message };
        public static Reply NotFound(string message) => Message(404, message);
    }

    public class WdmsRoutes
    {
        /// <summary>The per-lateral lists (route name, lower case) and the id property they upsert by.</summary>
        private static readonly Dictionary<string, string> LateralLists = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "formations", "FormationID" },
            { "formationpenetrations", "FormationPenetrationID" },
            { "curves", "CurveID" },
            { "curvevariables", "CurveVariableID" },
            { "faults", "FaultID" },
            { "plans", "PlanID" },
            { "plandatum", "PlanDataID" },
            { "surveydatum", "SurveyDataID" },
            { "variances", "VarianceID" },
            { "seriesdatafiles", "SeriesDataFileID" },
            { "seriesdatacolumns", "SeriesDataColumnID" },
            { "reports", "ReportID" },
            { "tracks", "TrackID" },
            { "graphs", "GraphID" },
            { "graphlabels", "GraphLabelID" },
            { "graphlabelformationpenetrations", "GraphLabelFormPenID" },
            { "colorusersettings", "ColorUserSettingID" },
            { "colordynamicsegments", "ColorDynamicSegmentID" },
            { "lateralnotes", "LateralNoteID" },
        };

        /// <summary>Status text shown in the assigned-wells list, by AssignmentStatus (018's enum).</summary>
        private static readonly Dictionary<int, string> AssignmentStatusNames = new Dictionary<int, string>
        {
            { 1, "Unassigned" }, { 2, "Assigned" }, { 3, "CheckedOut" }, { 4, "CheckedIn" }, { 5, "Final" }
        };

        private readonly JsonStore _store;

        public WdmsRoutes(JsonStore store)
        {
            _store = store;
        }

        private class Call
        {
            public HttpListenerRequest Request;
            public string Method;
            public string[] Segments;
            public JObject User;
            public Guid[] Ids;
            private byte[] _body;

            public byte[] Body => _body ?? (_body = HttpBody.Read(Request));

            /// <summary>
            /// True when the method and the segments fit the pattern; "{}" stands for a Guid, which
            /// is collected into Ids.
            /// </summary>
            public bool Is(string method, string pattern)
            {
                if (!Method.Equals(method, StringComparison.OrdinalIgnoreCase))
                    return false;
                var parts = pattern.Split('/');
                if (parts.Length != Segments.Length)
                    return false;
                var ids = new List<Guid>();
                for (var i = 0; i < parts.Length; i++)
                {
                    if (parts[i] == "{}")
                    {
                        Guid id;
                        if (!Guid.TryParse(Segments[i], out id))
                            return false;
                        ids.Add(id);
                    }
                    else if (!parts[i].Equals(Segments[i], StringComparison.OrdinalIgnoreCase))
                        return false;
                }
                Ids = ids.ToArray();
                return true;
            }
        }

        public Reply Handle(HttpListenerRequest request)
        {
            var segments = request.Url.AbsolutePath.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            if (segments.Length < 2 || !segments[0].Equals("api", StringComparison.OrdinalIgnoreCase)
                || !segments[1].Equals("v1", StringComparison.OrdinalIgnoreCase))
                return Reply.NotFound("No route for " + request.Url.AbsolutePath);

            var call = new Call { Request = request, Method = request.HttpMethod, Segments = segments.Skip(2).ToArray() };

            // Every licence route (licenseseats, licenses, license checkout ...) is refused, always.
            if (call.Segments.Length > 0 && call.Segments[0].StartsWith("license", StringComparison.OrdinalIgnoreCase))
                return Reply.Message(403, "This server grants no licences.");

            call.User = Authenticate(request);
            if (call.User == null)
                return Reply.Message(401, "Authorization has been denied for this request.");

            try
            {
                return Route(call);
            }
            catch (JsonException ex)
            {
                return Reply.Message(400, "The body is not valid JSON: " + ex.Message);
            }
        }

        private Reply Route(Call c)
        {
            var userID = (Guid)c.User["UserID"];

            if (c.Is("GET", "users/current/info")) return UserInfo(c.User);
            if (c.Is("GET", "users/{}/securitytoken")) return SecurityToken(userID, c.Ids[0]);
            if (c.Is("GET", "users/current/assignedwells")) return Reply.Ok(_store.ReadList(AssignedWellsPath(userID)));
            if (c.Is("GET", "serverInfo")) return Document("serverinfo.json");
            if (c.Is("GET", "clientcommands")) return ClientCommands(c.Request.QueryString["wellIDs"]);
            if (c.Is("PUT", "clientcommands")) return Upsert("clientcommands.json", HttpBody.ReadJson(c.Body), "ClientCommandID");
            if (c.Is("POST", "logentries")) return Append("logentries.json", HttpBody.ReadJson(c.Body));

            if (c.Is("GET", "wells/{}/assignedwell")) return GetAssignedWell(userID, c.Ids[0]);
            if (c.Is("PUT", "wells/{}/assignedwell")) return PutAssignedWell(userID, c.Ids[0], HttpBody.ReadJson(c.Body) as JObject);
            if (c.Is("GET", "wells/{}")) return Document(WellPath(c.Ids[0], "well"));
            if (c.Is("GET", "wells/{}/lateral")) return FindLateral("WellID", c.Ids[0]);
            if (c.Is("GET", "wells/{}/welloffsets")) return Reply.Ok(_store.ReadList(WellPath(c.Ids[0], "welloffsets")));
            if (c.Is("PUT", "wells/{}/welloffsets")) return Upsert(WellPath(c.Ids[0], "welloffsets"), HttpBody.ReadJson(c.Body), "WellOffsetID");
            if (c.Is("GET", "wells/{}/directionaldrillercontacts")) return Document(WellPath(c.Ids[0], "directionaldrillercontacts"));
            if (c.Is("GET", "wells/{}/operatorcontacts")) return Document(WellPath(c.Ids[0], "operatorcontacts"));

            if (c.Is("GET", "offsets/{}")) return Document(OffsetPath(c.Ids[0]));
            if (c.Is("PUT", "offsets/{}")) return PutOffset(c.Ids[0], HttpBody.ReadJson(c.Body) as JObject);
            if (c.Is("GET", "offsets/{}/lateral")) return FindLateral("OffsetID", c.Ids[0]);

            if (c.Is("PUT", "laterals/{}")) return PutDocument(LateralPath(c.Ids[0], "lateral"), HttpBody.ReadJson(c.Body));
            if (c.Segments.Length == 3 && LateralLists.ContainsKey(c.Segments[2]))
            {
                var listName = c.Segments[2].ToLowerInvariant();
                if (c.Is("GET", "laterals/{}/" + listName)) return Reply.Ok(_store.ReadList(LateralPath(c.Ids[0], listName)));
                if (c.Is("PUT", "laterals/{}/" + listName)) return UpsertLateralList(c.Ids[0], listName, HttpBody.ReadJson(c.Body));
            }
            if (c.Is("GET", "laterals/{}/formations/{}")) return GetFormation(c.Ids[0], c.Ids[1]);
            if (c.Is("PUT", "laterals/{}/deletequeue")) return DeleteQueue(c.Ids[0], HttpBody.ReadJson(c.Body));

            if (c.Is("GET", "curves/{}/curvedatum")) return GetCurveData(c.Ids[0], c.Request.QueryString["beginningMD"]);
            if (c.Is("PUT", "laterals/{}/curvedatum")) return PutCurveData(HttpBody.ReadJson(c.Body));
            if (c.Is("POST", "laterals/{}/curvedatum/file")) return PostCurveDataFile(c);

            if (c.Is("GET", "laterals/{}/seriesdatafiles/{}/blob")) return GetBlob(c.Ids[0], c.Ids[1]);
            if (c.Is("POST", "laterals/{}/seriesdatafiles/{}/blob")) return PostBlob(c);
            if (c.Is("GET", "laterals/{}/seriesdatafiles/{}/blob/exists"))
                return File.Exists(_store.FullPath(BlobPath(c.Ids[0], c.Ids[1]))) ? Reply.Ok() : Reply.NotFound("No blob for this series data file.");

            if (c.Is("POST", "laterals/{}/dataupload")) return PostDataUpload(c);
            if (c.Is("POST", "laterals/{}/document")) return PostDocument(c);
            if (c.Is("POST", "laterals/{}/footagelogs")) return Append(LateralPath(c.Ids[0], "footagelogs"), HttpBody.ReadJson(c.Body));

            return Reply.NotFound("No route for " + c.Method + " api/v1/" + string.Join("/", c.Segments));
        }

        #region Paths

        private static string D(Guid id) => id.ToString("D");
        private static string AssignedWellsPath(Guid userID) => $"users/{D(userID)}/assignedwells.json";
        private static string WellPath(Guid wellID, string name) => $"wells/{D(wellID)}/{name}.json";
        private static string OffsetPath(Guid offsetID) => $"offsets/{D(offsetID)}/offset.json";
        internal static string LateralPath(Guid lateralID, string name) => $"laterals/{D(lateralID)}/{name}.json";
        internal static string CurveDataPath(Guid curveID) => $"curvedata/{D(curveID)}.json";
        private static string BlobPath(Guid lateralID, Guid seriesDataFileID) => $"laterals/{D(lateralID)}/blobs/{D(seriesDataFileID)}";

        #endregion

        #region Users

        /// <summary>
        /// Checks HTTP Basic credentials against users.json: the user name is the e-mail address.
        /// </summary>
        private JObject Authenticate(HttpListenerRequest request)
        {
            var header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
                return null;
            string pair;
            try
            {
                pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            var colon = pair.IndexOf(':');
            if (colon < 0)
                return null;
            var login = pair.Substring(0, colon);
            var password = pair.Substring(colon + 1);
            return _store.ReadList("users.json").OfType<JObject>().FirstOrDefault(u =>
                string.Equals((string)u["EmailAddress"], login, StringComparison.OrdinalIgnoreCase)
                && string.Equals((string)u["Password"], password, StringComparison.Ordinal));
        }

        /// <summary>The members MainSupport reads from UserInfo; the password stays on the server.</summary>
        private static Reply UserInfo(JObject user)
        {
            return Reply.Ok(new JObject
            {
                ["UserID"] = user["UserID"],
                ["CompanyID"] = user["CompanyID"],
                ["FirstName"] = user["FirstName"],
                ["LastName"] = user["LastName"],
                ["EmailAddress"] = user["EmailAddress"],
                ["Roles"] = user["Roles"] ?? new JArray(),
                ["ResetPassword"] = user["ResetPassword"] ?? false
            });
        }

        /// <summary>A fresh random token for the user's own id, kept in tokens.json.</summary>
        private Reply SecurityToken(Guid currentUserID, Guid userID)
        {
            if (userID != currentUserID)
                return Reply.Message(403, "A security token is only given for the signed-in user.");
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            var token = Convert.ToBase64String(bytes);
            var tokens = _store.ReadList("tokens.json");
            tokens.Add(new JObject { ["UserID"] = userID, ["Token"] = token, ["CreateDate"] = DateTime.Now.ToString("s") });
            _store.Write("tokens.json", tokens);
            return Reply.Ok(new JValue(token));
        }

        #endregion

        #region Wells and assignments

        private Reply ClientCommands(string wellIDs)
        {
            var wanted = new HashSet<Guid>();
            foreach (var text in (wellIDs ?? "").Split(','))
            {
                Guid id;
                if (Guid.TryParse(text.Trim(), out id))
                    wanted.Add(id);
            }
            var queued = _store.ReadList("clientcommands.json").OfType<JObject>()
                .Where(cc => JsonStore.IdOf(cc, "WellID") is Guid w && wanted.Contains(w))
                .Where(cc => !((bool?)cc["IsProcessed"] ?? false) && !((bool?)cc["Deleted"] ?? false));
            return Reply.Ok(new JArray(queued));
        }

        private JObject FindAssignedWell(JArray list, Guid wellID)
        {
            return list.OfType<JObject>().FirstOrDefault(aw => JsonStore.IdOf(aw, "WellID") == wellID);
        }

        private Reply GetAssignedWell(Guid userID, Guid wellID)
        {
            var assigned = FindAssignedWell(_store.ReadList(AssignedWellsPath(userID)), wellID);
            return assigned == null ? Reply.NotFound("The well is not assigned to this user.") : Reply.Ok(assigned);
        }

        /// <summary>
        /// Stores the status, flags and sync dates the client sends; members it leaves null stay
        /// as they were. FlagToClear clears those bits of DataStatusFlags.
        /// </summary>
        private Reply PutAssignedWell(Guid userID, Guid wellID, JObject body)
        {
            if (body == null)
                return Reply.Message(400, "An AssignedWell object is expected.");
            var list = _store.ReadList(AssignedWellsPath(userID));
            var assigned = FindAssignedWell(list, wellID);
            if (assigned == null)
                return Reply.NotFound("The well is not assigned to this user.");

            foreach (var name in new[] { "Status", "DataState", "AssignmentStatus", "DataStatusFlags", "LastSyncUp", "LastSyncDown" })
            {
                var value = body[name];
                if (value != null && value.Type != JTokenType.Null)
                    assigned[name] = value;
            }
            var flagToClear = (int?)body["FlagToClear"];
            if (flagToClear.HasValue)
                assigned["DataStatusFlags"] = ((int?)assigned["DataStatusFlags"] ?? 0) & ~flagToClear.Value;
            var status = (int?)body["AssignmentStatus"];
            if (status.HasValue && body["Status"]?.Type != JTokenType.String && AssignmentStatusNames.ContainsKey(status.Value))
                assigned["Status"] = AssignmentStatusNames[status.Value];

            _store.Write(AssignedWellsPath(userID), list);
            return Reply.Ok();
        }

        /// <summary>The lateral whose WellID (or OffsetID) is the id, lowest Sequence first.</summary>
        private Reply FindLateral(string property, Guid id)
        {
            var lateral = _store.Folders("laterals")
                .Select(folder => _store.Read($"laterals/{folder}/lateral.json") as JObject)
                .Where(l => l != null && JsonStore.IdOf(l, property) == id && !((bool?)l["Deleted"] ?? false))
                .OrderBy(l => (int?)l["Sequence"] ?? 0)
                .FirstOrDefault();
            return lateral == null ? Reply.NotFound($"No lateral with {property} {id}.") : Reply.Ok(lateral);
        }

        /// <summary>
        /// Stores the offset as sent; a body without its WellLocation keeps the stored one of the
        /// same WellLocationID (check-in sends offsets with the location detached).
        /// </summary>
        private Reply PutOffset(Guid offsetID, JObject body)
        {
            if (body == null)
                return Reply.Message(400, "An Offset object is expected.");
            var stored = _store.Read(OffsetPath(offsetID)) as JObject;
            var location = body["WellLocation"];
            if (stored?["WellLocation"] is JObject storedLocation && (location == null || location.Type == JTokenType.Null)
                && JsonStore.IdOf(storedLocation, "WellLocationID") == JsonStore.IdOf(body, "WellLocationID"))
                body["WellLocation"] = storedLocation;
            _store.Write(OffsetPath(offsetID), body);
            return Reply.Ok();
        }

        #endregion

        #region Lateral lists

        private Reply Document(string relativePath)
        {
            var document = _store.Read(relativePath);
            return document == null ? Reply.NotFound("Nothing stored at " + relativePath) : Reply.Ok(document);
        }

        private Reply PutDocument(string relativePath, JToken body)
        {
            if (!(body is JObject))
                return Reply.Message(400, "An object is expected.");
            _store.Write(relativePath, body);
            return Reply.Ok();
        }

        private Reply Upsert(string relativePath, JToken body, string idProperty)
        {
            var list = body as JArray;
            if (list == null)
                return Reply.Message(400, "A list is expected.");
            _store.Upsert(relativePath, list, idProperty);
            return Reply.Ok(null);
        }

        /// <summary>
        /// Files each record of a lateral list under the lateral its own LateralID names (the
        /// route's lateral when it names none), as the server keeps each record with its lateral.
        /// </summary>
        private Reply UpsertLateralList(Guid lateralID, string listName, JToken body)
        {
            var list = body as JArray;
            if (list == null)
                return Reply.Message(400, "A list is expected.");
            var byLateral = list.OfType<JObject>().ToLookup(r => JsonStore.IdOf(r, "LateralID") ?? lateralID);
            foreach (var id in new[] { lateralID }.Union(byLateral.Select(g => g.Key)))
                _store.Upsert(LateralPath(id, listName), new JArray(byLateral[id]), LateralLists[listName]);
            return Reply.Ok(null);
        }

        /// <summary>Adds the posted object, or each object of a posted list, to a stored list.</summary>
        private Reply Append(string relativePath, JToken body)
        {
            var list = _store.ReadList(relativePath);
            if (body is JArray items)
                foreach (var item in items)
                    list.Add(item);
            else if (body is JObject)
                list.Add(body);
            else
                return Reply.Message(400, "An object or a list is expected.");
            _store.Write(relativePath, list);
            return Reply.Ok();
        }

        /// <summary>
        /// A formation of this lateral, or else one stored with any other lateral (check-out asks
        /// here for formations that penetrations name but the lateral's list lacks).
        /// </summary>
        private Reply GetFormation(Guid lateralID, Guid formationID)
        {
            var folders = new[] { D(lateralID) }.Concat(_store.Folders("laterals").Where(f => !f.Equals(D(lateralID), StringComparison.OrdinalIgnoreCase)));
            foreach (var folder in folders)
            {
                var formation = _store.ReadList($"laterals/{folder}/formations.json").OfType<JObject>()
                    .FirstOrDefault(f => JsonStore.IdOf(f, "FormationID") == formationID);
                if (formation != null)
                    return Reply.Ok(formation);
            }
            return Reply.NotFound($"No formation {formationID}.");
        }

        /// <summary>
        /// Removes the queued records: Table names the list (or "CurveData", "Blob") and PKName the
        /// property matched against DeletePK. Any entry keyed by CurveID also drops that curve's
        /// data. The whole queue is refused when one entry names an unknown table.
        /// </summary>
        private Reply DeleteQueue(Guid lateralID, JToken body)
        {
            if (!(body is JArray))
                return Reply.Message(400, "A list is expected.");
            var entries = body.ToObject<List<DeleteQueueEntry>>();
            foreach (var entry in entries)
            {
                var table = TableName(entry);
                if (table != "blob" && table != "curvedata" && !LateralLists.ContainsKey(table))
                    return Reply.Message(400, $"Table name for pk/fk {entry.PKName} not found ({entry.Table}).");
            }

            var removed = 0;
            foreach (var entry in entries)
            {
                var table = TableName(entry);
                if (table == "blob")
                {
                    removed += DeleteBlobByPath(lateralID, entry.BlobPath);
                    continue;
                }
                // The client spells this key name so; the REST model property is FormationPenetrationID.
                var property = entry.PKName == "FormationPentrationID" ? "FormationPenetrationID" : entry.PKName;
                if (property == "CurveID")
                {
                    if (File.Exists(_store.FullPath(CurveDataPath(entry.DeletePK))))
                        removed++;
                    _store.Delete(CurveDataPath(entry.DeletePK));
                    if (table == "curvedata")
                        continue;
                }
                removed += _store.RemoveWhere(LateralPath(lateralID, table), property, entry.DeletePK);
                if (table == "seriesdatafiles")
                    _store.Delete(BlobPath(lateralID, entry.DeletePK));
            }
            return new Reply { Note = $"{entries.Count} delete queue entries, {removed} records/files removed" };
        }

        private static string TableName(DeleteQueueEntry entry)
        {
            var table = (entry.Table ?? "").Trim();
            if (table.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase))
                table = table.Substring(4);
            return table.ToLowerInvariant();
        }

        /// <summary>Deletes the blob of the series data file whose FilePath names the same blob key.</summary>
        private int DeleteBlobByPath(Guid lateralID, string blobPath)
        {
            var key = BlobKey(blobPath);
            if (key == null)
                return 0;
            var removed = 0;
            foreach (var sdf in _store.ReadList(LateralPath(lateralID, "seriesdatafiles")).OfType<JObject>())
            {
                var id = JsonStore.IdOf(sdf, "SeriesDataFileID");
                if (id.HasValue && BlobKey((string)sdf["FilePath"]) == key && File.Exists(_store.FullPath(BlobPath(lateralID, id.Value))))
                {
                    _store.Delete(BlobPath(lateralID, id.Value));
                    removed++;
                }
            }
            return removed;
        }

        /// <summary>The Key of a blob identifier JSON ({"Folders":[...],"Key":"..."}), null otherwise.</summary>
        private static string BlobKey(string blobIdentifierJson)
        {
            if (string.IsNullOrWhiteSpace(blobIdentifierJson) || !blobIdentifierJson.TrimStart().StartsWith("{"))
                return null;
            try
            {
                return (string)JObject.Parse(blobIdentifierJson)["Key"];
            }
            catch (JsonException)
            {
                return null;
            }
        }

        #endregion

        #region Curve data

        private Reply GetCurveData(Guid curveID, string beginningMD)
        {
            var data = _store.ReadAs<List<CurveDatum>>(CurveDataPath(curveID)) ?? new List<CurveDatum>();
            if (!string.IsNullOrEmpty(beginningMD))
            {
                double from;
                if (!TryParseNumber(beginningMD, out from))
                    return Reply.Message(400, "beginningMD is not a number.");
                data = data.Where(d => d.Depth >= from).ToList();
            }
            return Reply.Ok(JToken.FromObject(data.OrderBy(d => d.Depth)));
        }

        private Reply PutCurveData(JToken body)
        {
            if (!(body is JArray))
                return Reply.Message(400, "A list of CurveDatum is expected.");
            var data = body.ToObject<List<CurveDatum>>();
            foreach (var curve in data.GroupBy(d => d.CurveID))
                MergeCurveData(curve.Key, curve);
            return new Reply { Note = $"{data.Count} curve data merged" };
        }

        /// <summary>
        /// Reads the file CurveDataWriter (004) writes: one curve id per line, "~", then rows of
        /// "depth value value ..." with "n" where a curve has no value at that depth.
        /// </summary>
        private Reply PostCurveDataFile(Call c)
        {
            var part = DocumentPart(c);
            if (part == null)
                return Reply.Message(400, "A multipart part named \"document\" is expected.");

            var curveIDs = new List<Guid>();
            var rows = new List<string[]>();
            using (var reader = new StreamReader(new MemoryStream(part.Data), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null && line.Trim() != "~")
                {
                    Guid id;
                    if (!Guid.TryParse(line.Trim(), out id))
                        return Reply.Message(400, "Bad curve id line in the curve data file: " + line);
                    curveIDs.Add(id);
                }
                while ((line = reader.ReadLine()) != null)
                    if (line.Trim().Length > 0)
                        rows.Add(line.Trim().Split(' '));
            }

            var now = DateTime.Now;
            var count = 0;
            for (var column = 0; column < curveIDs.Count; column++)
            {
                var curveID = curveIDs[column];
                var existing = ReadByDepth(curveID);
                var incoming = new List<CurveDatum>();
                foreach (var row in rows)
                {
                    double depth, value;
                    if (row.Length != curveIDs.Count + 1 || !TryParseNumber(row[0], out depth))
                        return Reply.Message(400, "Bad row in the curve data file: " + string.Join(" ", row));
                    if (row[column + 1] == "n")
                        continue;
                    if (!TryParseNumber(row[column + 1], out value))
                        return Reply.Message(400, "Bad value in the curve data file: " + row[column + 1]);
                    CurveDatum datum;
                    if (existing.TryGetValue(DepthKey(depth), out datum))
                    {
                        datum.Value = value;
                        datum.UpdateDate = now;
                    }
                    else
                        datum = new CurveDatum { CurveDataID = Guid.NewGuid(), CurveID = curveID, Depth = depth, Value = value, CreateDate = now, UpdateDate = now };
                    incoming.Add(datum);
                }
                MergeCurveData(curveID, existing, incoming);
                count += incoming.Count;
            }
            return new Reply { Note = $"{curveIDs.Count} curves, {count} curve data merged from {part.FileName}" };
        }

        /// <summary>Merges by depth: an incoming datum replaces the stored one at the same depth.</summary>
        private void MergeCurveData(Guid curveID, IEnumerable<CurveDatum> incoming)
        {
            MergeCurveData(curveID, ReadByDepth(curveID), incoming);
        }

        /// <summary>As above, into the curve's stored data the caller has already read by depth.</summary>
        private void MergeCurveData(Guid curveID, Dictionary<double, CurveDatum> merged, IEnumerable<CurveDatum> incoming)
        {
            foreach (var datum in incoming)
                merged[DepthKey(datum.Depth)] = datum;
            _store.WriteAs(CurveDataPath(curveID), merged.Values.OrderBy(d => d.Depth).ToList());
        }

        private Dictionary<double, CurveDatum> ReadByDepth(Guid curveID)
        {
            return ByDepth(_store.ReadAs<List<CurveDatum>>(CurveDataPath(curveID)) ?? new List<CurveDatum>());
        }

        private static Dictionary<double, CurveDatum> ByDepth(IEnumerable<CurveDatum> data)
        {
            var byDepth = new Dictionary<double, CurveDatum>();
            foreach (var datum in data)
                byDepth[DepthKey(datum.Depth)] = datum;
            return byDepth;
        }

        private static double DepthKey(double depth) => Math.Round(depth, 4);

        /// <summary>Invariant first; the client formats numbers in its own culture.</summary>
        private static bool TryParseNumber(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)
                   || double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        }

        #endregion

        #region Files

        private static MultipartPart DocumentPart(Call c)
        {
            return HttpBody.ReadMultipart(c.Request.ContentType, c.Body)
                .FirstOrDefault(p => string.Equals(p.Name, "document", StringComparison.OrdinalIgnoreCase));
        }

        private Reply GetBlob(Guid lateralID, Guid seriesDataFileID)
        {
            var path = _store.FullPath(BlobPath(lateralID, seriesDataFileID));
            if (!File.Exists(path))
                return Reply.NotFound("No blob for this series data file.");
            return new Reply { Bytes = File.ReadAllBytes(path), ContentType = "application/octet-stream" };
        }

        private Reply PostBlob(Call c)
        {
            var part = DocumentPart(c);
            if (part == null)
                return Reply.Message(400, "A multipart part named \"document\" is expected.");
            var path = _store.FullPath(BlobPath(c.Ids[0], c.Ids[1]));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, part.Data);
            return new Reply { Note = $"blob {part.FileName} kept ({part.Data.Length} bytes)" };
        }

        /// <summary>Keeps a posted file under laterals/{id}/{folder}/, prefixed with the time it came.</summary>
        private string KeepFile(Guid lateralID, string folder, MultipartPart part)
        {
            var name = Path.GetFileName(string.IsNullOrEmpty(part.FileName) ? "upload.bin" : part.FileName);
            foreach (var bad in Path.GetInvalidFileNameChars())
                name = name.Replace(bad, '_');
            var path = _store.FullPath($"laterals/{D(lateralID)}/{folder}/{DateTime.Now:yyyyMMdd-HHmmss-fff}_{name}");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, part.Data);
            return path;
        }

        private Reply PostDataUpload(Call c)
        {
            var part = DocumentPart(c);
            if (part == null)
                return Reply.Message(400, "A multipart part named \"document\" is expected.");
            var lateralID = c.Ids[0];
            var kept = KeepFile(lateralID, "uploads", part);
            var result = DataUploadReader.Read(_store, lateralID, part.FileName, kept);
            if ((int)result["Count"] > 0)
                FlagAssignedWells(lateralID, (string)result["FileType"] == "CurveData" ? 4 : 2);
            return new Reply { Json = result, Note = $"upload {part.FileName} kept as {kept}" };
        }

        /// <summary>
        /// Sets a WellDataStatusFlag bit (NewSurveyData 2, NewCorrelationData 4) on every user's
        /// assignment of the lateral's well, as the server does when a file brings new data.
        /// </summary>
        private void FlagAssignedWells(Guid lateralID, int flag)
        {
            var wellID = JsonStore.IdOf(_store.Read(LateralPath(lateralID, "lateral")) as JObject ?? new JObject(), "WellID");
            foreach (var user in _store.Folders("users"))
            {
                var path = $"users/{user}/assignedwells.json";
                var list = _store.ReadList(path);
                var assigned = wellID.HasValue ? FindAssignedWell(list, wellID.Value) : null;
                if (assigned == null)
                    continue;
                assigned["DataStatusFlags"] = ((int?)assigned["DataStatusFlags"] ?? 0) | flag;
                _store.Write(path, list);
            }
        }

        private Reply PostDocument(Call c)
        {
            var part = DocumentPart(c);
            if (part == null)
                return Reply.Message(400, "A multipart part named \"document\" is expected.");
            var kept = KeepFile(c.Ids[0], "documents", part);
            return new Reply { Note = $"document {part.FileName} kept as {kept}" };
        }

        #endregion
    }
}
