/*
 * Exercises the writer store and its Web API controller against a database file that each test
 * starts without. The constructor deletes bin\Writer.db under the base directory, and xUnit builds
 * a new instance for every test. Tests seed data with WriterData.InitializeModel and act through
 * WriterData, WebAPIController or NWriterDbIO. They then compare the stored writers in a compact
 * form. The seed holds ids 1001 to 1003, each with two agents.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using MvcWriter.Models;
using MvcWriter.Services;
using NDatabaseIO;
using Newtonsoft.Json;
using Xunit;

namespace MvcWriter.Tests
{
    public class WriterTests
    {
        public WriterTests()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"bin\Writer.db"));
        }

        /// <summary>
        /// Lists every stored writer as id:code:agent count in read order, for example
        /// 1001:FNFCODE1:2, so that one string comparison checks ids, codes and agent counts
        /// together.
        /// </summary>
        static string Codes()
        {
            return string.Join(",", WriterData.ReadWriters().Select(w => w.writerID + ":" + w.Code + ":" + w.Agents.Count));
        }

        [Fact]
        public void TheSeedIsListedWithItsAgents()
        {
            WriterData.InitializeModel();

            var writers = new WebAPIController().GetWriterData();

            Assert.Equal("1001:FNFCODE1:2,1002:FACCode2:2,1003:FACCode3:2", Codes());
            Assert.Equal("Chatra", writers[0].Agents[1].Name);
        }

        [Fact]
        public void UpdateStoresTheWriterUnlessAnotherHasItsCode()
        {
            WriterData.InitializeModel();
            var request = new HttpRequestMessage();
            // Gives the request a Web API configuration, which content negotiation needs when a
            // response with ObjectContent is built from it.
            request.SetConfiguration(new HttpConfiguration());
            var controller = new WebAPIController { Request = request };

            var response = controller.UpdateWriterData(new WriterModel { writerID = 1002, Code = "NEW", Name = "Renamed", Zip = "10001" });
            // A refused or unknown writer still yields status 200, and the failure is carried in
            // the body as UpdateResult errors, as checked below.
            var refused = controller.UpdateWriterData(new WriterModel { writerID = 1003, Code = "FNFCODE1" });
            var missing = controller.UpdateWriterData(new WriterModel { writerID = 9999, Code = "OTHER" });

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            var writer = WriterData.ReadWriters()[1];
            // The stored writer takes the posted Code, Name and Zip, and IsActive is false as in
            // the posted model, which left it at its default.
            Assert.Equal("NEW Renamed 10001 False", string.Join(" ", writer.Code, writer.Name, writer.Zip, writer.IsActive));
            Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
            Assert.Equal("{\"UpdateResult\":{\"validationResult\":{\"errors\":[\"Code assigned to some one\"]}}}", JsonConvert.SerializeObject(((ObjectContent)refused.Content).Value));
            Assert.Equal("{\"UpdateResult\":{\"validationResult\":{\"errors\":[\"Writer not found\"]}}}", JsonConvert.SerializeObject(((ObjectContent)missing.Content).Value));
            // Writer 1002 keeps its two agents although the update sent none, and the refused
            // writer 1003 keeps FACCode3.
            Assert.Equal("1001:FNFCODE1:2,1002:NEW:2,1003:FACCode3:2", Codes());
        }

        [Fact]
        public void CreateGivesTheNextWriterId()
        {
            // With no seed, ids start at 1001 and each new writer takes the next one.
            Assert.True(WriterData.CreateWriter(new WriterModel { Code = "A" }));
            Assert.True(WriterData.CreateWriter(new WriterModel { Code = "B" }));

            Assert.Equal("1001:A:0,1002:B:0", Codes());
        }

        [Fact]
        public void DeleteRemovesOnlyThatWriter()
        {
            WriterData.InitializeModel();

            new WriterData().DeleteWriter(1002);

            Assert.Equal("1001:FNFCODE1:2,1003:FACCode3:2", Codes());
        }

        [Fact]
        public void TheRecordStoreReadsAndDeletesRecordsOfOneType()
        {
            var io = new NWriterDbIO();
            // Records of two types go into the same store, and reading by a sample instance
            // returns only records of that sample's type.
            Assert.True(io.SaveRecord(new Agent { AgentID = "7" }));
            Assert.True(io.SaveRecord(new ServiceResult()));

            // The sample Agent only selects the type and its empty fields do not filter, since the
            // stored Agent with AgentID 7 is returned.
            var agents = io.ReadRecords(new Agent());
            io.DeleteRecord(agents[0]);

            Assert.Equal("7", ((Agent)Assert.Single(agents)).AgentID);
            Assert.IsType<ServiceResult>(Assert.Single(io.ReadRecords(new ServiceResult())));
            // The agents list was read before the delete, so it still holds one item while a fresh
            // read is empty.
            Assert.Empty(io.ReadRecords(new Agent()));
        }
    }
}
