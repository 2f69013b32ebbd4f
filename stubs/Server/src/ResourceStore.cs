// Stand-in for the server's micro services: one in-memory JSON store over the REST routes the clients call.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    /// <summary>
    /// A file sent to or served by the stand-in.
    /// </summary>
    internal sealed class StoredFile
    {
        public byte[] Content;
        public string FileName;
        public string ContentType;
    }

    /// <summary>
    /// A request to the store: its path segments (without <c>v2</c>), query and body.
    /// </summary>
    internal sealed class StoreRequest
    {
        public string Method;
        public List<string> Segments;
        public bool Versioned;
        public NameValueCollection Query;
        public JToken Json;
        public StoredFile File;
        public string Url;

        public string Path => string.Join("/", Segments);
    }

    /// <summary>
    /// The answer of the store.
    /// </summary>
    internal sealed class Reply
    {
        public int Status;
        public JToken Json;
        public StoredFile File;
        public string Location;

        public static Reply Of(int status, JToken json = null) => new Reply { Status = status, Json = json };
    }

    /// <summary>
    /// Items created in a collection (resource name and id, read back under any route that ends in the resource and
    /// the id; parents are the ids named in the route before it and the segment just before it) and items stored at a
    /// path of their own.
    /// </summary>
    internal sealed class ResourceStore
    {
        private static readonly HashSet<string> PagingKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "orderBy", "direction", "count", "offset", "includeTotalCount", "includeOptions", "from", "to"
        };

        private readonly List<Entry> _entries = new List<Entry>();
        private readonly HashSet<string> _plainIdResources;
        private readonly HashSet<string> _collections;
        private readonly object _lock = new object();

        public ResourceStore(IEnumerable<string> plainIdResources, IEnumerable<string> collections)
        {
            _plainIdResources = new HashSet<string>(plainIdResources ?? new string[0], StringComparer.OrdinalIgnoreCase);
            _collections = new HashSet<string>(collections ?? new string[0], StringComparer.OrdinalIgnoreCase);
        }

        public Reply Answer(StoreRequest request)
        {
            lock (_lock)
            {
                switch (request.Method)
                {
                    case "GET": return Get(request);
                    case "POST": return Post(request);
                    case "PUT": return Put(request, Reply.Of(204));
                    case "PATCH": return Put(request, null);
                    case "DELETE": return Delete(request);
                    default: return Reply.Of(405);
                }
            }
        }

        private Reply Get(StoreRequest request)
        {
            var entry = Find(request.Segments);
            if (entry != null)
                return entry.File != null && entry.Path != null ? new Reply { Status = 200, File = entry.File } : Reply.Of(200, entry.Json);

            if (request.Segments.Count == 0 || IsKey(request.Segments.Last()))
                return NotFound(request);

            var prefix = request.Path + "/";
            var items = List(request, request.Segments.Count - 1).Select(e => e.Path != null ? new JValue(e.Path.Substring(prefix.Length)) : e.Json).ToList();
            var paged = request.Versioned || request.Query["count"] != null || request.Query["offset"] != null;
            if (items.Count == 0 && !paged && !IsPlural(request.Segments.Last()) && !_collections.Contains(request.Segments.Last()))
                return NotFound(request);

            return Reply.Of(200, paged ? Page(items, request.Query) : new JArray(items));
        }

        private Reply Post(StoreRequest request)
        {
            var segments = request.Segments;
            if (segments.Count == 0)
                return Reply.Of(405);

            if (IsKey(segments.Last()))
            {
                var existing = Find(segments);
                if (existing != null)
                    return new Reply { Status = 409, Location = request.Url, Json = Body(existing) };

                var names = segments.Where(s => !IsKey(s) && !s.Equals("api", StringComparison.OrdinalIgnoreCase)).Select(IdName).ToList();
                var stored = AtPath(request, WithId(request.Json, names, out var id, Guid.NewGuid().ToString()), request.File);
                stored.Id = id;
                return new Reply { Status = 201, Location = request.Url, Json = Body(stored) };
            }

            var resource = segments.Last();
            var parents = Parents(segments, segments.Count - 1).ToList();
            if (request.Json is JArray array)
            {
                var created = array.Select(item => Add(resource, parents, item, null)).ToList();
                return new Reply { Status = 201, Location = request.Url, Json = new JArray(created.Select(Body)) };
            }

            var entry = Add(resource, parents, request.Json, request.File);
            return new Reply { Status = 201, Location = request.Url.TrimEnd('/') + "/" + entry.Id, Json = Body(entry) };
        }

        private Reply Put(StoreRequest request, Reply reply)
        {
            if (request.Segments.Count == 0)
                return Reply.Of(405);

            var setsField = request.Json is JObject body && body.GetValue(request.Segments.Last(), StringComparison.OrdinalIgnoreCase) != null;
            var entry = Find(request.Segments) ?? (setsField ? Find(request.Segments.Take(request.Segments.Count - 1).ToList()) : null) ?? AtPath(request, null, null);
            if (request.File != null)
                entry.File = request.File;
            else if (entry.Json is JObject stored && request.Json is JObject update)
                foreach (var property in update.Properties())
                    Set(stored, property.Name, property.Value);
            else
                entry.Json = request.Json is JObject item ? WithoutNulls(item) : request.Json;

            return reply ?? Reply.Of(200, entry.Json);
        }

        /// <summary>
        /// Removes the item a route names, or the items of the collection it names: at its end, before a parent
        /// (<c>contents/testRuns/{id}</c>) or before a time (<c>technicalEvents/{time}</c>: the items dated before it).
        /// </summary>
        private Reply Delete(StoreRequest request)
        {
            var entry = Find(request.Segments);
            if (entry != null)
            {
                _entries.Remove(entry);
                return Reply.Of(200, 1);
            }

            var segments = request.Segments;
            var keyed = segments.Count > 0 && IsKey(segments.Last());
            var dated = DateTimeOffset.TryParse(segments.LastOrDefault(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var time) && keyed;
            var at = !keyed ? segments.Count - 1 : dated ? segments.Count - 2 : segments.Count - 3;
            if (at < 0 || IsKey(segments[at]) || Same(segments[at], "api"))
                return NotFound(request);

            var removed = List(request, at).Where(e => !dated || DatedBefore(e, time)).ToList();
            _entries.RemoveAll(removed.Contains);
            return Reply.Of(200, removed.Count);
        }

        private Entry Find(IReadOnlyList<string> segments)
        {
            var path = string.Join("/", segments);
            var stored = _entries.FirstOrDefault(e => Same(e.Path, path));
            if (stored != null || segments.Count < 2)
                return stored;

            var resource = segments[segments.Count - 2];
            var key = segments[segments.Count - 1];
            var parents = Parents(segments, segments.Count - 2).ToList();
            var candidates = _entries.Where(e => e.Path == null && Same(e.Resource, resource) && HasParents(e, parents)).ToList();
            return candidates.FirstOrDefault(e => Same(e.Id, key))
                   ?? candidates.FirstOrDefault(e => e.Json is JObject item && item.Properties().Any(p => Same(Text(p.Value), key)));
        }

        /// <summary>
        /// The items of the collection named at <paramref name="at"/>, with the route's parents (those after it too) and
        /// the query's values, and the files stored under the route.
        /// </summary>
        private IEnumerable<Entry> List(StoreRequest request, int at)
        {
            var resource = request.Segments[at];
            var parents = Parents(request.Segments, at + 2 < request.Segments.Count ? request.Segments.Count : at).ToList();
            var prefix = request.Path + "/";
            return _entries.Where(e => e.Path == null && Same(e.Resource, resource) && HasParents(e, parents) && HasQueryValues(e, request.Query)
                                       || e.Path != null && e.File != null && e.Path.StartsWith(prefix, StringComparison.OrdinalIgnoreCase));
        }

        private static JObject Page(List<JToken> items, NameValueCollection query)
        {
            var orderBy = query["orderBy"];
            if (!string.IsNullOrEmpty(orderBy))
                items = items.OrderBy(item => (item as JObject)?.GetValue(orderBy, StringComparison.OrdinalIgnoreCase) as JValue).ToList();
            if (query["direction"] == "Descending" || query["direction"] == "1")
                items.Reverse();

            var offset = int.TryParse(query["offset"], out var o) ? Math.Max(o, 0) : 0;
            var count = int.TryParse(query["count"], out var c) ? Math.Max(c, 0) : int.MaxValue;
            return new JObject
            {
                ["items"] = new JArray(items.Skip(offset).Take(count)),
                ["offset"] = offset,
                ["totalCount"] = items.Count
            };
        }

        private Entry Add(string resource, IEnumerable<(string Name, string Value)> parents, JToken json, StoredFile file)
        {
            var item = json == null || json.Type == JTokenType.Null ? new JObject() : WithoutNulls(json as JObject);
            foreach (var parent in parents.Where(parent => item != null))
                Set(item, IdName(parent.Name), parent.Value);

            _collections.Add(resource);
            var id = Guid.NewGuid().ToString();
            var entry = new Entry { Resource = resource, File = file, Json = item == null ? json : WithId(item, IdNames(resource), out id, id) };
            entry.Id = id;
            _entries.Add(entry);
            return entry;
        }

        private Entry AtPath(StoreRequest request, JToken json, StoredFile file)
        {
            var segments = request.Segments;
            var entry = new Entry
            {
                Path = request.Path,
                Resource = segments.Count > 1 ? segments[segments.Count - 2] : string.Empty,
                Id = segments.Last(),
                Json = json,
                File = file
            };
            _entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Sets the id of an item under each of <paramref name="names"/> and <c>id</c>; an id the body already holds stands.
        /// </summary>
        private static JObject WithId(JToken json, IEnumerable<string> names, out string id, string newId)
        {
            var item = json as JObject ?? new JObject();
            var allNames = names.Concat(new[] { "id" }).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            id = allNames.Select(name => Text(item.GetValue(name, StringComparison.OrdinalIgnoreCase)))
                         .FirstOrDefault(value => !string.IsNullOrEmpty(value) && value != Guid.Empty.ToString())
                 ?? newId ?? Guid.NewGuid().ToString();
            foreach (var name in allNames)
                Set(item, name, id);
            return item;
        }

        private JToken Body(Entry entry) =>
            _plainIdResources.Contains(entry.Resource) ? new JValue(entry.Id) : entry.Json ?? new JObject { ["id"] = entry.Id };

        private static bool HasParents(Entry entry, IEnumerable<(string Name, string Value)> parents) =>
            parents.All(parent => entry.Json is JObject item
                                  && IdNames(parent.Name).Any(name => Same(Text(item.GetValue(name, StringComparison.OrdinalIgnoreCase)), parent.Value)));

        private static bool DatedBefore(Entry entry, DateTimeOffset time) =>
            entry.Json is JObject item && item.Properties().Any(p => p.Value.Type == JTokenType.String
                && DateTimeOffset.TryParse((string)p.Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date) && date < time);

        /// <summary>
        /// The filters of a list: each query key (other than paging) names a field, or the singular of one, that holds one of its values.
        /// </summary>
        private static bool HasQueryValues(Entry entry, NameValueCollection query) =>
            query.AllKeys.Where(key => key != null && !PagingKeys.Contains(key)).All(key =>
            {
                var field = (entry.Json as JObject)?.GetValue(key, StringComparison.OrdinalIgnoreCase)
                            ?? (entry.Json as JObject)?.GetValue(Singular(key), StringComparison.OrdinalIgnoreCase);
                var fieldValues = field is JArray array ? array.Select(Text) : new[] { Text(field) };
                return field != null && query.GetValues(key).Any(value => fieldValues.Any(fieldValue => Same(fieldValue, value)));
            });

        /// <summary>
        /// The ids named in a route before <paramref name="end"/>: each name (other than <c>api</c>) followed by a key, or by
        /// the segment just before <paramref name="end"/> whatever its form (<c>domains/corp/accounts</c>).
        /// </summary>
        private static IEnumerable<(string Name, string Value)> Parents(IReadOnlyList<string> segments, int end)
        {
            for (var i = 0; i + 1 < end; i++)
                if (!IsKey(segments[i]) && (IsKey(segments[i + 1]) || i + 2 == end) && !Same(segments[i], "api"))
                    yield return (segments[i], segments[i + 1]);
        }

        private static bool IsKey(string segment) =>
            Guid.TryParse(segment, out _) || long.TryParse(segment, NumberStyles.None, CultureInfo.InvariantCulture, out _) || segment.Contains(".");

        private static bool IsPlural(string name) =>
            name.EndsWith("s", StringComparison.OrdinalIgnoreCase)
            && !new[] { "ss", "us", "ics", "ings", "credentials" }.Any(end => name.EndsWith(end, StringComparison.OrdinalIgnoreCase));

        /// <summary>
        /// The id fields of a resource: <c>sessionRequests</c> gives <c>sessionRequestId</c> and <c>requestId</c>.
        /// </summary>
        private static IEnumerable<string> IdNames(string resource)
        {
            var name = IdName(resource);
            var lastWord = name.Substring(Math.Max(name.Substring(0, name.Length - 2).LastIndexOfAny("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray()), 0));
            return new[] { name, char.ToLowerInvariant(lastWord[0]) + lastWord.Substring(1) }.Distinct();
        }

        private static string IdName(string resource)
        {
            var words = resource.Split(new[] { '-', '_' }, StringSplitOptions.RemoveEmptyEntries);
            var camel = string.Concat(words.Select((word, i) => i == 0 ? char.ToLowerInvariant(word[0]) + word.Substring(1) : char.ToUpperInvariant(word[0]) + word.Substring(1)));
            return Singular(camel) + "Id";
        }

        private static string Singular(string name)
        {
            if (name.EndsWith("ies", StringComparison.OrdinalIgnoreCase))
                return name.Substring(0, name.Length - 3) + "y";
            return name.EndsWith("s", StringComparison.OrdinalIgnoreCase) && !name.EndsWith("ss", StringComparison.OrdinalIgnoreCase)
                ? name.Substring(0, name.Length - 1)
                : name;
        }

        /// <summary>
        /// Sets a field; a null removes it (a null is a value the client left unset, not one the item holds).
        /// </summary>
        private static void Set(JObject item, string name, JToken value)
        {
            item.Properties().FirstOrDefault(p => Same(p.Name, name))?.Remove();
            if (value.Type != JTokenType.Null)
                item[name] = value;
        }

        private static JObject WithoutNulls(JObject item)
        {
            item?.Properties().Where(p => p.Value.Type == JTokenType.Null).ToList().ForEach(p => p.Remove());
            return item;
        }

        private static string Text(JToken token) =>
            token is JValue value && value.Value != null ? Convert.ToString(value.Value, CultureInfo.InvariantCulture) : null;

        private static bool Same(string a, string b) => a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        private static Reply NotFound(StoreRequest request) => Reply.Of(404, $"Url {request.Url} was not found");

        private sealed class Entry
        {
            public string Resource;
            public string Path;
            public string Id;
            public JToken Json;
            public StoredFile File;
        }
    }
}
