// Stand-in for the Unity engine's Resources: assets read from Resources/<path>.json beside the program, art as blank
// placeholders, prefabs from the asset table that the tests fill; also TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		readonly string _text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _text = text; }
		public string text { get { return _text; } }
	}

	public static partial class Resources
	{
		static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Type[] artTypes = { typeof(Sprite), typeof(Texture), typeof(Texture2D), typeof(AudioClip), typeof(Material), typeof(AnimationClip), typeof(GameObject), typeof(Font), typeof(RuntimeAnimatorController), typeof(Mesh), typeof(Shader) };

		/// <summary>The folder of the data assets: Resources/ beside the program.</summary>
		public static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		static string Normalize(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }

		/// <summary>Puts an object under a Resources path, as a prefab or asset of the build would be. A GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject go && !go.isAsset)
			{
				bool was = go.activeInHierarchy;
				go.transform.ForEachInHierarchy(g => g.isAsset = true);
				if (was) go.transform.ForEachInHierarchy(g => g.RefreshActivation(true));
			}
			registered[Normalize(path)] = asset;
		}

		internal static void ResetAssets() { registered.Clear(); cache.Clear(); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			path = Normalize(path);
			if (registered.TryGetValue(path, out Object reg))
				return reg != null && type.IsInstanceOfType(reg) ? reg : reg is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
			string key = path + "|" + type.FullName;
			if (cache.TryGetValue(key, out Object cached) && cached != null) return cached;
			Object result = LoadFile(path, type);
			if (result == null && (artTypes.Contains(type) || type == typeof(Object))) result = Placeholder(path, type == typeof(Object) ? typeof(GameObject) : type);
			if (result != null) cache[key] = result;
			return result;
		}

		static Object Placeholder(string path, Type type)
		{
			string name = path.Split('/').Last();
			Object o;
			if (type == typeof(GameObject)) { var go = new GameObject(name, false) { isAsset = true }; o = go; }
			else if (type == typeof(Texture) || type == typeof(Texture2D)) o = new Texture2D(4, 4);
			else if (type == typeof(Sprite)) o = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
			else o = (Object)Activator.CreateInstance(type, true);
			o.name = name;
			return o;
		}

		static Object LoadFile(string path, Type type)
		{
			string file = Path.Combine(Root, path + ".json");
			if (type == typeof(TextAsset))
			{
				foreach (string ext in new[] { ".txt", ".json", ".bytes", ".xml", ".csv" })
					if (File.Exists(Path.Combine(Root, path + ext)))
						return new TextAsset(File.ReadAllText(Path.Combine(Root, path + ext))) { name = path.Split('/').Last() };
				return null;
			}
			if (!File.Exists(file)) return null;
			JObject jo = JObject.Parse(File.ReadAllText(file));
			Object o = FromJson(jo, type);
			if (o != null) o.name = path.Split('/').Last();
			return o;
		}

		/// <summary>Builds an asset from its JSON: its class is the requested one, or the one named by "$class".</summary>
		internal static Object FromJson(JObject jo, Type type)
		{
			Type concrete = type;
			if (jo.TryGetValue("$class", out JToken cls)) concrete = EngineLoop.FindType((string)cls);
			if (concrete == null || concrete.IsAbstract || !type.IsAssignableFrom(concrete) || artTypes.Contains(concrete) || concrete == typeof(Object)) return null;
			var o = (Object)Activator.CreateInstance(concrete, true);
			JsonSerializer.Create(Settings).Populate(jo.CreateReader(), o);
			Cloner.InitSerialized(o);
			EngineLoop.SendUnity(o, "Awake");
			EngineLoop.SendUnity(o, "OnEnable");
			return o;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			path = Normalize(path);
			var result = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(x => x, StringComparer.Ordinal))
				{
					string rel = Path.GetRelativePath(Root, f).Replace('\\', '/');
					Object o = Load(rel.Substring(0, rel.Length - 5), type);
					if (o != null && type.IsInstanceOfType(o)) result.Add(o);
				}
			foreach (var kv in registered)
				if ((path.Length == 0 || kv.Key.StartsWith(path + "/", StringComparison.OrdinalIgnoreCase)) && type.IsInstanceOfType(kv.Value)) result.Add(kv.Value);
			return result.ToArray();
		}

		// ----- JSON of Unity-serialized objects: public and [SerializeField] fields; a field holding an asset holds its Resources path -----
		internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityContractResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
		};

		class UnityContractResolver : DefaultContractResolver
		{
			static readonly AssetReferenceConverter assetConverter = new AssetReferenceConverter();
			static bool IsUnitySerialized(Type t)
			{
				return typeof(Object).IsAssignableFrom(t) || t.Assembly != typeof(object).Assembly && !t.IsPrimitive && t.GetCustomAttribute<SerializableAttribute>() != null && !t.IsEnum;
			}
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return IsUnitySerialized(objectType) ? Cloner.SerializedFields(objectType).Where(f => f.DeclaringType != typeof(Object)).Cast<MemberInfo>().ToList() : base.GetSerializableMembers(objectType);
			}
			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				if (member is FieldInfo f && IsUnitySerialized(f.DeclaringType))
				{
					p.PropertyName = f.Name;
					p.Readable = p.Writable = true;
					p.Ignored = false;
					p.HasMemberAttribute = true;
					Type t = f.FieldType;
					Type element = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
					if (typeof(Object).IsAssignableFrom(t)) p.Converter = assetConverter;
					else if (element != null && typeof(Object).IsAssignableFrom(element)) p.ItemConverter = assetConverter;
				}
				return p;
			}
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				IList<JsonProperty> props = base.CreateProperties(type, memberSerialization);
				return IsUnitySerialized(type) ? props.GroupBy(p => p.PropertyName).Select(g => g.First()).ToList() : props;
			}
		}

		class AssetReferenceConverter : JsonConverter
		{
			public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
			public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
			{
				JToken token = JToken.Load(reader);
				if (token.Type == JTokenType.Null) return null;
				if (token.Type == JTokenType.String) return Load((string)token, objectType);
				if (token is JObject jo) return FromJson(jo, objectType);
				return null;
			}
			public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(((Object)value)?.name); }
		}
	}
}
