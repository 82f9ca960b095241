/*
 * Static helpers that build ContentResult objects by setting the content type, body and HTTP
 * status together. JSON bodies come either from Newtonsoft's JsonConvert or from the
 * SerializeObject extension. The error helpers first log through the ILogger passed in, including
 * the exception when one is given.
 */
using System.Net;
using ItemContainers.API.Models;
using ItemContainers.Domain.Dtos;
using ItemContainers.Domain.Enumerations;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json;
using ItemContainers.API.Models.Response;
using DatabrowserAPI.AC.Serialization;

namespace ItemContainers.API.Controllers.Utils
{
    public static class ControllerUtils
    {
        /// <summary>
        /// When ok is true the response is 200 with the body "True", which is the bool formatted as
        /// text. When ok is false it is 500 with errorMessage as plain text.
        /// </summary>
        public static ContentResult CreateNoContentErrorContentResult(bool ok, string errorMessage)
        {
            return new ContentResult
            {
                ContentType = ok ? "application/json" : "application/text",
                Content = ok ? $"{ok}" : errorMessage,
                StatusCode = ok ? (int)HttpStatusCode.OK : (int)HttpStatusCode.InternalServerError
            };
        }
        public static ContentResult CreatValidationErrorContentResult( List<ItemContainerDto> itemcontainers)
        {

            // The result is valid only when the list is empty. For example, two containers give
            // 409 with valid set to false and two entries, each tagged "ItemContainerRel".
            // Newtonsoft writes each tuple's fields as Item1, Item2 and Item3, not as type, id and
            // entityName.
            bool valid = itemcontainers.Count == 0;
            return new ContentResult
            {
                ContentType =  "application/json" ,
                Content =  JsonConvert.SerializeObject(new ValidationResultDto<bool,IEnumerable<(ItemContainerType type,int id,string entityName)>>(valid,
                    itemcontainers.Select(i=> (i.Type,i.Id,"ItemContainerRel"))))  ,
                StatusCode = valid ? (int)HttpStatusCode.OK : (int)HttpStatusCode.Conflict
            };
        }
        public static ContentResult CreateOkContentResult(object result) {
            return new ContentResult
            {
                ContentType = "application/json",
                Content = result.SerializeObject(true),
                StatusCode = (int)HttpStatusCode.OK
            };
        }

        /// <summary>
        /// A non-null result is written as JSON with status 200. A null result gives status 500
        /// with msg as plain text.
        /// </summary>
        public static ContentResult CreateOkErrorContentResult(object? result,string msg)
        {
            return new ContentResult
            {
                ContentType = result!=null? "application/json" : "application/text",
                Content = result != null? result.SerializeObject(true) : msg,
                StatusCode = result!=null ? (int)HttpStatusCode.OK : (int)HttpStatusCode.InternalServerError
            };
        }

        /// <summary>
        /// The message is wrapped in a BaseResponseModelView and written as JSON. The status is 500
        /// unless statusCode is given.
        /// </summary>
        public static ContentResult CreateErrorContentResult(string msg,ILogger logger, Exception? e = null, HttpStatusCode statusCode = HttpStatusCode.InternalServerError)
        {
            if (e != null)
            {
                logger.LogError(e,msg);
            }
            else
            {
                logger.LogError(msg);
            }
           
            return new ContentResult
            {
                ContentType = "application/json" ,
                Content =  JsonConvert.SerializeObject(new BaseResponseModelView<string>(msg)),  
                StatusCode = (int)statusCode 
            };
        }

        /// <summary>
        /// Unlike CreateErrorContentResult, the body is the raw message as plain text and the
        /// status is always 404.
        /// </summary>
        public static ContentResult CreateError404ContentResult(string msg, ILogger logger, Exception? e = null)
        {
            if (e != null)
            {
                logger.LogError(e, msg);
            }
            else
            {
                logger.LogError(msg);
            }

            return new ContentResult
            {
                ContentType = "application/text",
                Content = msg,
                StatusCode = (int)HttpStatusCode.NotFound
            };
        }
    }

    
    
}
