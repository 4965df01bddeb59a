/*
 * Holds the data of one writer and the agents listed under it, as plain classes that the writer
 * store saves and the Web API controller returns.
 */
using System.Collections.Generic;

namespace MvcWriter.Models
{
    public class WriterModel
    {
        public int writerID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public bool IsActive { get; set; }
        public List<Agent> Agents { get; set; }
    }

    public class Agent
    {
        public string AgentID { get; set; }
        public string Name { get; set; }
        public bool IsActive { get; set; }
    }
}
