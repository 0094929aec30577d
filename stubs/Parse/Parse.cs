// Stand-in for the Parse Unity SDK (ParseObject, ParseQuery): the cloud is an in-memory store in this process that really saves and queries.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
	/// <summary>The cloud's tables: class name, then object id, then the saved fields.</summary>
	public static class ParseServer
	{
		internal static readonly Dictionary<string, Dictionary<string, Dictionary<string, object>>> tables = new Dictionary<string, Dictionary<string, Dictionary<string, object>>>();
		static int lastId;

		internal static string Save(string className, string objectId, Dictionary<string, object> fields)
		{
			Dictionary<string, Dictionary<string, object>> table;
			if (!tables.TryGetValue(className, out table)) tables[className] = table = new Dictionary<string, Dictionary<string, object>>();
			if (objectId == null) objectId = (++lastId).ToString("x10");
			table[objectId] = new Dictionary<string, object>(fields);
			return objectId;
		}

		/// <summary>For tests only: an empty cloud.</summary>
		public static void Clear()
		{
			tables.Clear();
			lastId = 0;
		}
	}

	public class ParseObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();

		public ParseObject(string className)
		{
			ClassName = className;
		}

		public string ClassName { get; private set; }
		public string ObjectId { get; private set; }

		public object this[string key]
		{
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		public void Add(string key, object value)
		{
			fields.Add(key, value);
		}

		public T Get<T>(string key)
		{
			object value = fields[key];
			if (value == null || value is T) return (T)value;
			return (T)Convert.ChangeType(value, typeof(T));
		}

		internal bool TryGetValue(string key, out object value)
		{
			return fields.TryGetValue(key, out value);
		}

		/// <summary>Saves the fields in the cloud (a new row the first time, then that row).</summary>
		public Task SaveAsync()
		{
			ObjectId = ParseServer.Save(ClassName, ObjectId, fields);
			return Task.CompletedTask;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		internal static ParseObject FromServer(string className, string objectId, Dictionary<string, object> row)
		{
			var obj = new ParseObject(className) { ObjectId = objectId };
			foreach (var field in row) obj.fields[field.Key] = field.Value;
			return obj;
		}
	}

	public class ParseException : Exception
	{
		public enum ErrorCode { ObjectNotFound = 101 }

		public ParseException(ErrorCode code, string message) : base(message)
		{
			Code = code;
		}

		public ErrorCode Code { get; private set; }
	}

	/// <summary>An immutable query: each condition gives a new query.</summary>
	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		readonly List<Func<ParseObject, bool>> conditions = new List<Func<ParseObject, bool>>();
		string orderKey;
		int limit = 100;

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		ParseQuery<T> With(Action<ParseQuery<T>> change)
		{
			var q = new ParseQuery<T>(className) { orderKey = orderKey, limit = limit };
			q.conditions.AddRange(conditions);
			change(q);
			return q;
		}

		static object Field(ParseObject obj, string key)
		{
			object value;
			return obj.TryGetValue(key, out value) ? value : null;
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return With(q => q.conditions.Add(o => Equals(Field(o, key), value)));
		}

		public ParseQuery<T> WhereContainedIn<TIn>(string key, IEnumerable<TIn> values)
		{
			var list = values.Cast<object>().ToList();
			return With(q => q.conditions.Add(o => list.Contains(Field(o, key))));
		}

		public ParseQuery<T> OrderByDescending(string key)
		{
			return With(q => q.orderKey = key);
		}

		public ParseQuery<T> Limit(int count)
		{
			return With(q => q.limit = count);
		}

		List<T> Run()
		{
			Dictionary<string, Dictionary<string, object>> table;
			if (!ParseServer.tables.TryGetValue(className, out table)) return new List<T>();
			IEnumerable<ParseObject> rows = table.Select(r => ParseObject.FromServer(className, r.Key, r.Value)).Where(o => conditions.All(c => c(o)));
			if (orderKey != null) rows = rows.OrderByDescending(o => Field(o, orderKey), Comparer<object>.Default);
			return rows.Take(limit).Cast<T>().ToList();
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Task.FromResult<IEnumerable<T>>(Run());
		}

		public Task<T> FirstAsync()
		{
			List<T> found = Run();
			if (found.Count == 0) return Task.FromException<T>(new ParseException(ParseException.ErrorCode.ObjectNotFound, "No results matched the query."));
			return Task.FromResult(found[0]);
		}

		public Task<T> FirstOrDefaultAsync()
		{
			return Task.FromResult(Run().FirstOrDefault());
		}
	}
}
