using Demo.Application.Interfaces;
using Demo.Application.Services;
using Demo.Domain.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace presence_api.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class PresenceController : ControllerBase
    {

        /// <summary>
        /// GET the Presence of a group, optionally filtered by user or datetime strings!
        /// </summary>
        /// <remarks>
        /// ?groupID={ID}&amp;start={start}&amp;end={end}&amp;userGuid={GUID}
        /// </remarks>
        /// <returns>Response object with the specific Presence model</returns>
        [HttpGet]
        public ActionResult<PresenceGet> GetPresence(
            int groupID,
            string? start = null,
            string? end = null,
            Guid userGuid = default 
            )
        {
            return Ok(true);
        }

        [HttpPost("generate")]
        public ActionResult<bool> GeneratePresence([FromBody] PresencePost request)
        {
            return Ok(true);
        }

        /// <summary>
        /// DELETE the Presence of a specific Group from the DB!
        /// </summary>
        /// <param name="groupID"></param>
        [HttpDelete("group")]
        public ActionResult<bool> DeletePresenceByGroup(int groupID)
        {
            return Ok(true);
        }

        /// <summary>
        /// Same "user" segment as AdminController, but under api/Presence, so the routes do not
        /// clash.
        /// </summary>
        [HttpDelete("user")]
        public ActionResult<bool> DeletePresenceByUser(Guid userGuid)
        {
            return Ok(true);
        }

        /// <summary>
        /// DELETE with a JSON body; some HTTP clients and proxies drop bodies on DELETE.
        /// </summary>
        [HttpDelete("range")]
        public ActionResult<bool> DeletePresenceByRange([FromBody] PresenceDeleteByRange request)
        {
            return Ok(true);
        }

        /// <summary>
        /// PATCH on the controller root, distinguished from GET only by verb.
        /// </summary>
        [HttpPatch]
        public ActionResult<bool> UpdatePresence([FromBody] PresenceUpdate request)
        {
            return Ok(true);
        }
    }
}
