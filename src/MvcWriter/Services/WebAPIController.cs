/*
 * Web API endpoints that pass writer reads and updates to the static WriterData store.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web;
using System.Web.Http;
using MvcWriter.Models;
using NDatabaseIO;

namespace MvcWriter.Services
{
    public class WebAPIController : ApiController
    {
        public List<WriterModel> GetWriterData()
        {
            return NDatabaseIO.WriterData.ReadWriters();
        }



        /// <summary>
        /// Just Update Writer
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public HttpResponseMessage UpdateWriterData(WriterModel model)
        {
            // The writer to change is chosen by the id carried in the posted model itself.
            ServiceResult result = NDatabaseIO.WriterData.UpdateWriter(model.writerID, model);
            if(string.IsNullOrEmpty(result.ErrorString))
                 return Request.CreateResponse(HttpStatusCode.OK, model);
            else
            {
                // Failures also return status 200; the message sits in a nested
                // UpdateResult.validationResult.errors array, whereas success echoes the posted
                // model.
                return Request.CreateResponse(HttpStatusCode.OK, new { UpdateResult=new { validationResult=new {errors= new string[]{result.ErrorString}}}});
            }
        }
    }
}
