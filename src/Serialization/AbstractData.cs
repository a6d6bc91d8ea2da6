/*
 * Helpers that read typed values out of dictionaries, lists or loose objects and report success as
 * a bool instead of throwing on a missing key, an out-of-range index or a mismatched type.
 * DataContext maps each Type to a set of accessor functions and asks them in turn for an id.
 * DataRef<T> serializes only an id and resolves its value lazily through the IDataContext it
 * receives on construction or from the StreamingContext after deserialization. The extension class
 * wraps the Type-based context calls with a generic parameter.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BridaFen.Serialization {
	public static class ConversionUtils {

		/// <summary>
		/// The stored value must be non-null and boxed as exactly U; ChangeType then converts it to
		/// T using the current culture. For example, a boxed long 5 read with ReadAs&lt;long,
		/// int&gt; gives 5, but ReadAs&lt;int, int&gt; on it returns false. A long that does not
		/// fit in an int makes ChangeType throw OverflowException.
		/// </summary>
		public static bool ReadAs<U, T>(IDictionary<string, object> dict, string key, ref T value) where U : IConvertible {
			object tmp = null;
			if (!Read(dict, key, ref tmp) || !(tmp is U)) {
				return false;
			}
			value = (T) Convert.ChangeType((U) tmp, typeof(T));
			return true;
		}


		/// <summary>
		/// No type check is needed because the dictionary is typed. The invariant culture makes a
		/// string such as "1.5" parse the same on every locale.
		/// </summary>
		public static bool ReadAs<U, T>(IDictionary<string, U> dict, string key, ref T value) where U : IConvertible {
			U tmp = default(U);
			if (!dict.TryGetValue(key, out tmp)) {
				return false;
			}
			value = (T) Convert.ChangeType(tmp, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
			return true;
		}


		/// <summary>
		/// Returns false when the key is missing, the value is null or the value is not a T.
		/// </summary>
		public static bool Read<T>(IDictionary<string, object> dict, string key, ref T value) where T : class {
			object tmp = null;
			if (!dict.TryGetValue(key, out tmp) || !Read(tmp, ref value)) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// These numeric overloads require the boxed type to match exactly, so an int stored under
		/// the key does not read into a long.
		/// </summary>
		public static bool Read(IDictionary<string, object> dict, string key, ref short value) {
			return ReadStruct(dict, key, ref value);
		}

		public static bool Read(IDictionary<string, object> dict, string key, ref int value) {
			return ReadStruct(dict, key, ref value);
		}

		public static bool Read(IDictionary<string, object> dict, string key, ref long value) {
			return ReadStruct(dict, key, ref value);
		}

		public static bool Read(IDictionary<string, object> dict, string key, ref float value) {
			return ReadStruct(dict, key, ref value);
		}

		public static bool Read(IDictionary<string, object> dict, string key, ref double value) {
			return ReadStruct(dict, key, ref value);
		}

		/// <summary>
		/// The list overloads apply the same exact-type rule and also return false for an index
		/// outside the list.
		/// </summary>
		public static bool Read(IList<object> list, int index, ref short value) {
			return ReadStruct(list, index, ref value);
		}

		public static bool Read(IList<object> list, int index, ref int value) {
			return ReadStruct(list, index, ref value);
		}

		public static bool Read(IList<object> list, int index, ref long value) {
			return ReadStruct(list, index, ref value);
		}

		public static bool Read(IList<object> list, int index, ref float value) {
			return ReadStruct(list, index, ref value);
		}

		public static bool Read(IList<object> list, int index, ref double value) {
			return ReadStruct(list, index, ref value);
		}

		/// <summary>
		/// Unlike the dictionary and object variants, this has no `is T` check, so a value of
		/// another boxed type makes the unboxing cast throw InvalidCastException instead of
		/// returning false.
		/// </summary>
		public static bool ReadStruct<T>(IList<object> list, int index, ref T value) where T : struct  {
			object tmp = null;
			if (!Read(list, index, ref tmp)) {
				return false;
			}
			value = (T) tmp;
			return true;
		}

		public static bool ReadStruct<T>(IDictionary<string, object> dict, string key, ref T value) where T : struct {
			object tmp;
			if (!dict.TryGetValue(key, out tmp) || !(tmp is T)) {
				return false;
			}
			value = (T) tmp;
			return true;
		}

		/// <summary>
		/// The (U) cast is unchecked here, so a non-null element that is not a U throws
		/// InvalidCastException.
		/// </summary>
		public static bool ReadAs<U, T>(IList<object> list, int index, ref T value) where U : IConvertible {
			object tmp = null;
			if (!Read(list, index, ref tmp)) {
				return false;
			}
			value = (T) Convert.ChangeType((U) tmp, typeof(T));
			return true;
		}

		public static bool ReadAs<U, T>(IList<U> list, int index, ref T value) where U : IConvertible {
			if (index < 0 || index >= list.Count) {
				return false;
			}
			var tmp = list[index];
			value = (T) Convert.ChangeType(tmp, typeof(T));
			return true;
		}

		public static bool Read<T>(IList<object> list, int index, ref T value) where T : class {
			// Checking the range first keeps list[index] from throwing on a bad index.
			if (index < 0 || index >= list.Count || !Read(list[index], ref value)) {
				return false;
			}
			return true;
		}
		public static bool ReadAs<U, T>(object container, ref T value) where U : IConvertible {
			if (!(container is U)) {
				return false;
			}
			// When T and U are the same type, the value is used as it is and ChangeType is
			// skipped.
			if (typeof(T) == typeof(U)) {
				value = (T) container;
				return true;
			}
			value = (T) Convert.ChangeType((U) container, typeof(T));
			return true;
		}

		public static bool Read<T>(object container, ref T value) where T : class {
			// The `as` cast turns both a null container and a wrong type into null, and that null
			// is written into value even when the call returns false.
			value = container as T;
			if (value == null) {
				return false;
			}
			return true;
		}

		public static bool Read(object container, ref short value) {
			return ReadStruct(container, ref value);
		}

		public static bool Read(object container, ref int value) {
			return ReadStruct(container, ref value);
		}

		public static bool Read(object container, ref long value) {
			return ReadStruct(container, ref value);
		}

		public static bool Read(object container, ref float value) {
			return ReadStruct(container, ref value);
		}

		public static bool Read(object container, ref double value) {
			return ReadStruct(container, ref value);
		}

		public static bool ReadStruct<T>(object container, ref T value) where T : struct  {
			if (!(container is T)) {
				return false;
			}
			value = (T) container;
			return true;
		}
	}

	public class DataContext : IDisposable, IDataContext {
		/// <summary>
		/// A HashSet per type means registering the same delegate twice stores it only once.
		/// </summary>
		private IDictionary<Type, HashSet<Func<string, IData>>> _dataAcessors;

		public DataContext() {
			_dataAcessors = new Dictionary<Type, HashSet<Func<string, IData>>>();
		}

		public void Dispose() {
			_dataAcessors.Clear();
		}

		/// <summary>
		/// Returns false when this accessor is already registered for the type.
		/// </summary>
		public bool Register(Type type, Func<string, IData> dataAcessor) {
			if (dataAcessor == null) {
				throw new ArgumentNullException("dataAcessor");
			}
			HashSet<Func<string, IData>> dataAcessors = null;
			if (!_dataAcessors.TryGetValue(type, out dataAcessors)) {
				dataAcessors = new HashSet<Func<string, IData>>();
				_dataAcessors.Add(type, dataAcessors);
			}
			return dataAcessors.Add(dataAcessor);
		}

		/// <summary>
		/// Returns false if the type was never registered or the accessor is absent; an emptied set
		/// stays in the map.
		/// </summary>
		public bool Unregister(Type type, Func<string, IData> dataAcessor) {
			if (dataAcessor == null) {
				throw new ArgumentNullException("dataAcessor");
			}
			HashSet<Func<string, IData>> dataAcessors = null;
			if (!_dataAcessors.TryGetValue(type, out dataAcessors)) {
				return false;
			}
			return dataAcessors.Remove(dataAcessor);
		}

		public IData Get(Type type, string id) {
			if (id == null) {
				throw new ArgumentNullException("id");
			}
			HashSet<Func<string, IData>> dataAcessors = null;
			if (!_dataAcessors.TryGetValue(type, out dataAcessors)) {
				return null;
			}
			// The first accessor that returns non-null wins. HashSet order is not specified, so if
			// several accessors answer the same id, which one wins is not defined.
			foreach (var dataAcessor in dataAcessors) {
				var data = dataAcessor(id);
				if (data != null) {
					return data;
				}
			}
			return null;
		}
	}

	[DataContract]
	public struct DataRef<T> : IDataRef, IEquatable<DataRef<T>>, IEquatable<T> where T : IData {
		/// <summary>
		/// Only the id is a data member, so a serialized reference carries just the id and the
		/// value is loaded again after deserialization.
		/// </summary>
		[DataMember] private readonly string _id;
		private T _value;
		private IDataContext _dataContext;

		public DataRef(T value) {
			// Rejects default(T), which is null when T is a reference type.
			if (EqualityComparer<T>.Default.Equals(default(T), value)) {
				throw new ArgumentNullException("value");
			}
			_value = value;
			_id = _value.id;
			_dataContext = null;
		}

		/// <summary>
		/// Without a context, value stays default until a context is set by deserialization.
		/// </summary>
		public DataRef(string id) {
			if (id == null) {
				throw new ArgumentNullException("id");
			}
			_id = id;
			_value = default(T);
			_dataContext = null;
		}

		public DataRef(string id, IDataContext dataContext) {
			if (id == null) {
				throw new ArgumentNullException("id");
			}
			_value = default(T);
			_id = id;
			_dataContext = dataContext;
		}

		public string id {
			get {return _id;}
		}

		public T value  {
			get {
				// The lookup is repeated on every access while it keeps returning null. Because
				// DataRef is a struct, the cached _value is stored only in the copy the getter
				// runs on.
				if (EqualityComparer<T>.Default.Equals(default(T), _value) && _dataContext != null) {
					_value = _dataContext.Get<T>(id);
				}
				return _value;
			}
		}

		[OnDeserialized]
		void OnDeserialized(StreamingContext c) {
			// If the serializer's context object is not an IDataContext, this sets null and value
			// stays unresolved.
			_dataContext = c.Context as IDataContext;
		}

		public bool Equals(DataRef<T> other) {
			// Requires an equal id and equal resolved values; comparing resolves both sides
			// through their contexts.
			return this == other || string.Equals(_id, other._id) && object.Equals(value, other.value);
		}

		public bool Equals(T otherValue) {
			// The operator checks reference identity first, then object.Equals falls back to the
			// value's own Equals.
			return this == otherValue || object.Equals(value, otherValue);
		}

		public override bool Equals(object other) {
			if ((object) this == other) {
				return true;
			}
			if (other is DataRef<T>) {
				return Equals((DataRef<T>) other);
			}
			if (other is T) {
				return Equals((T) other);
			}
			return false;
		}

		public override int GetHashCode() {
			// Reading value here may trigger a lookup; the hash comes from the value once it is
			// resolved and from the id otherwise.
			if (!EqualityComparer<T>.Default.Equals(default(T), value)) {
				return value.GetHashCode();
			}
			return _id.GetHashCode();
		}

		public static implicit operator T(DataRef<T> reference) {
			return reference.value;
		}

		/// <summary>
		/// Converting a null T throws ArgumentNullException through the constructor.
		/// </summary>
		public static implicit operator DataRef<T>(T value) {
			return new DataRef<T>(value);
		}

		public static bool operator ==(DataRef<T> a, DataRef<T> b) {
			return string.Equals(a._id, b._id) && object.Equals(a.value, b.value);
		}

		public static bool operator !=(DataRef<T> a, DataRef<T> b) {
			return !(a == b);
		}

		public static bool operator ==(DataRef<T> dataRef, T value) {
			// Compares the resolved value by reference identity only, unlike Equals(T).
			return ReferenceEquals(dataRef.value, value);
		}

		public static bool operator !=(DataRef<T> dataRef, T value) {
			return !ReferenceEquals(dataRef.value, value);
		}
	}

	public static class IDataContext_Extension {
		public static T Get<T>(this IDataContext self, string id) where T : IData {
			// The cast throws InvalidCastException if an accessor registered for typeof(T) returns
			// data of another type.
			return (T) self.Get(typeof(T), id);
		}

		public static bool Register<T>(this IDataContext self, Func<string, IData> dataAccessor) where T : IData {
			return self.Register(typeof(T), dataAccessor);
		}

		public static bool Unregister<T>(this IDataContext self, Func<string, IData> dataAccessor) where T : IData {
			return self.Unregister(typeof(T), dataAccessor);
		}
	}
	
}
