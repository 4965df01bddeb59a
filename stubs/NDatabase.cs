// Stand-in for the NDatabase object database, which no registry here serves: the objects of a file, kept as JSON with their type names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using NDatabase.Api;

namespace NDatabase
{
    public static class OdbFactory
    {
        public static IOdb Open(string fileName)
        {
            return new Odb(fileName);
        }

        class Odb : IOdb
        {
            static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.Auto };
            readonly string fileName;
            readonly List<object> records;

            public Odb(string fileName)
            {
                this.fileName = fileName;
                records = File.Exists(fileName) ? JsonConvert.DeserializeObject<List<object>>(File.ReadAllText(fileName), Settings) : new List<object>();
            }

            /// <summary>
            /// Store gives back an OID with no identifier, unlike NDatabase, which returns the
            /// stored object's own OID.
            /// </summary>
            public OID Store<T>(T plainObject)
            {
                if (!records.Contains(plainObject))
                    records.Add(plainObject);
                return new OID();
            }

            public void Delete(object plainObject)
            {
                string json = JsonConvert.SerializeObject(plainObject);
                int index = records.FindIndex(r => r == plainObject || JsonConvert.SerializeObject(r) == json);
                if (index >= 0)
                    records.RemoveAt(index);
            }

            public Query Query<T>()
            {
                return new Query(records.OfType<T>().Cast<object>());
            }

            public IObjectSet<T> QueryAndExecute<T>()
            {
                return Query<T>().Execute<T>();
            }

            public void Dispose()
            {
                File.WriteAllText(fileName, JsonConvert.SerializeObject(records, Settings));
            }
        }
    }
}

namespace NDatabase.Api
{
    public class OID
    {
    }

    public interface IOdb : IDisposable
    {
        OID Store<T>(T plainObject);
        void Delete(object plainObject);
        Query Query<T>();
        IObjectSet<T> QueryAndExecute<T>();
    }

    public interface IObjectSet<T> : IEnumerable<T>
    {
        T GetFirst();
    }

    class ObjectSet<T> : List<T>, IObjectSet<T>
    {
        public ObjectSet(IEnumerable<T> items) : base(items)
        {
        }

        public T GetFirst()
        {
            return this.FirstOrDefault();
        }
    }

    public class Query
    {
        IEnumerable<object> candidates;
        string field;

        public Query(IEnumerable<object> candidates)
        {
            this.candidates = candidates;
        }

        public Query Descend(string name)
        {
            field = name;
            return this;
        }

        public Query Constrain(object value)
        {
            candidates = candidates.Where(c => Equals(value, (object)c.GetType().GetProperty(field)?.GetValue(c) ?? c.GetType().GetField(field)?.GetValue(c))).ToList();
            return this;
        }

        public Query Equal()
        {
            return this;
        }

        public IObjectSet<T> Execute<T>()
        {
            return new ObjectSet<T>(candidates.Cast<T>());
        }
    }
}
