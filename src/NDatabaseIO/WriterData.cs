/*
 * Stores writer records, each with a list of agents, in an NDatabase object file at bin\Writer.db
 * under the app base directory. Every method opens the file, does its work and disposes the handle
 * in a using block, so no connection is kept between calls. WriterData holds the writer
 * operations: ReadWriters loads all writers, UpdateWriter checks code uniqueness through
 * ReadWriters before editing a stored writer, CreateWriter derives the next id from ReadWriters,
 * and InitializeModel seeds sample writers. NWriterDbIO offers untyped save, read-by-type and
 * delete on the same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NDatabase;
using System.Collections;
using MvcWriter.Models;

namespace NDatabaseIO
{
    /// <summary>
    /// Outcome of a write; an empty ErrorString means success, and UpdateWriter sets Response to
    /// "Fail" with a message otherwise.
    /// </summary>
    public class ServiceResult
    {
        public string Response = "";
        public string ErrorString = "";
        public string Id = "";
    }

    public class NWriterDbIO
    {
        public String dbFileName = "";
        
        public NWriterDbIO()
        {
            // Same path as WriterData uses, so both classes see the same stored objects.
            dbFileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"bin\Writer.db");
        }

         public Boolean SaveRecord(Object Obj)
        {
            NDatabase.Api.OID OID = null;

            using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                OID = odb.Store(Obj);
            }
            // A non-null object id from Store counts as a successful save.
            if (OID != null)
                return true;
            else
                return false;
        }

        public ArrayList ReadRecords(Object ObjSource)
        {
            ArrayList ItemsList = new ArrayList();
            
            using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                // Loads every stored object and keeps those whose runtime type equals the sample's
                // exactly, so subclasses are left out; only the type of ObjSource matters, not its
                // values.
                var allObjects = odb.Query<object>().Execute<object>();
                foreach (var item in allObjects)
                {
                    if (ObjSource.GetType() == item.GetType())
                        ItemsList.Add(item);
                }
            }
            return ItemsList;
        }


        public void DeleteRecord(Object Obj)
        {
            using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                odb.Delete(Obj);
            }

        }
    }

    public class WriterData
    {
        static int id = 1004;
        static string dbFileName = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, @"bin\Writer.db");
        /// <summary>
        /// Writes three writers with ids 1001 to 1003 and two agents each, agent ids 101 to 106,
        /// opening and closing the file once per writer. A second call stores the same set again.
        /// </summary>
        public static void InitializeModel()
        {
            WriterModel x = new WriterModel();
            x.writerID = 1001;
            x.Code = "FNFCODE1";
            x.Name = "Fidelity National Financial";
            x.IsActive = true;
            List<Agent> NAgents = new List<Agent>();
            Agent NA = new Agent();
            NA.AgentID = "101";
            NA.Name = "Chat";
            NA.IsActive = false;
            NAgents.Add(NA);

            NA = new Agent();
            NA.AgentID = "102";
            NA.Name = "Chatra";
            NA.IsActive = true;
            NAgents.Add(NA);
            x.Agents = NAgents;
            using (var odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                odb.Store<WriterModel>(x);
            }


            x = new WriterModel();
            x.writerID = 1002;
            x.Code = "FACCode2";
            x.Name = "First American Corporation";
            x.IsActive = true;
            NAgents = new List<Agent>();
            NA = new Agent();
            NA.AgentID = "103";
            NA.Name = "patt";
            NA.IsActive = true;
            NAgents.Add(NA);

            NA = new Agent();
            NA.AgentID = "104";
            NA.Name = "pati";
            NA.IsActive = true;
            NAgents.Add(NA);
            x.Agents = NAgents;
            using (var odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                odb.Store<WriterModel>(x);
            }

            x = new WriterModel();
            x.writerID = 1003;
            x.Code = "FACCode3";
            x.Name = "First American Corporation";
            x.IsActive = false;
            NAgents = new List<Agent>();
            NA = new Agent();
            NA.AgentID = "105";
            NA.Name = "patt";
            NA.IsActive = false;
            NAgents.Add(NA);

            NA = new Agent();
            NA.AgentID = "106";
            NA.Name = "pati";
            NA.IsActive = true;
            NAgents.Add(NA);
            x.Agents = NAgents;
            using (var odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                odb.Store<WriterModel>(x);
            }
        }

        public void DeleteWriter(int WriterId)
        {
            using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                var q = odb.Query<WriterModel>();
                // Selects writers whose writerID equals WriterId; GetFirst takes the first match.
                q.Descend("writerID").Constrain(WriterId).Equal();
                var Writers = q.Execute<WriterModel>();
                var Writer = Writers.GetFirst();
                odb.Delete(Writer);
            }
        }

        public static ServiceResult UpdateWriter(int WriterId, WriterModel NewWriter)
        {
            ServiceResult Result = new ServiceResult();
            //Check if Code exist in list, then return false
            if (ReadWriters().Any(w => w.Code == NewWriter.Code && w.writerID != WriterId))
            {
                Result.Response = "Fail";
                Result.ErrorString = "Code assigned to some one";
            }

            if (Result.Response != "Fail")
            {
                using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
                {
                    var q = odb.Query<WriterModel>();
                    q.Descend("writerID").Constrain(WriterId).Equal();
                    var Writers = q.Execute<WriterModel>();
                    var Writer = Writers.GetFirst();
                    if (Writer == null)
                    {
                        Result.Response = "Fail";
                        Result.ErrorString = "Writer not found";
                        return Result;
                    }
                    // Only code, name, state, zip and active flag are copied; writerID and the
                    // Agents list keep their stored values.
                    Writer.Code = NewWriter.Code;
                    Writer.Name = NewWriter.Name;
                    Writer.State = NewWriter.State;
                    Writer.Zip = NewWriter.Zip;
                    Writer.IsActive = NewWriter.IsActive;

                    odb.Store(Writer);
                }
            }
            return Result;
        }

        public static Boolean CreateWriter(WriterModel NewWriter)
        {

            NDatabase.Api.OID OID = null;
                // Id 0 marks a new writer, which gets the highest stored id plus one: 1001 on an
                // empty store, 1004 when 1001 to 1003 exist. Its agent list starts empty.
                if (NewWriter.writerID == 0) //new Writer, create new Id
                {
                    List<WriterModel> Writers = ReadWriters();
                    int maxWriterId = 1000;
                    if (Writers.Count != 0)
                        maxWriterId = Writers.Max(x => x.writerID);
                    NewWriter.writerID = maxWriterId + 1;
                    NewWriter.Agents = new List<Agent>();
                }
                // A nonzero writerID is stored as given, with no check for a writer already
                // holding that id.
                using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
                {
                    OID = odb.Store(NewWriter);
                }

                if (OID != null)
                    return true;
                else
                    return false;
        }

        public static List<WriterModel> ReadWriters()
        {
            List<WriterModel> Writers = new List<WriterModel>();
            using (NDatabase.Api.IOdb odb = NDatabase.OdbFactory.Open(dbFileName))
            {
                 // Results are copied into a plain list while the file is open, so callers keep
                 // them after the handle is disposed.
                 NDatabase.Api.IObjectSet<WriterModel> writers = odb.QueryAndExecute<WriterModel>();
                foreach (WriterModel writer in writers)
                {
                    Writers.Add(writer);
                }
            }
            return Writers;
        }
    }
}
