using Demo.Application.Interfaces;
using Demo.Application.Services;
using Demo.Domain.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Reflection.Metadata;

namespace presence_api.Controllers
{
    /// <summary>
    /// ApiController makes model binding errors on the body return 400 before the action runs.
    /// </summary>
    [ApiController]
    [Route("api/[controller]")]
    public class AdminController : ControllerBase
    {

        /// <summary>
        /// POST a Group to the DB!
        /// </summary>
        /// <param name="request">group to add, with the id's of the users we want to add to it</param>
        /// <returns>Response object with a Data field of type bool</returns>
        [HttpPost]
        public ActionResult<bool> CreateGroup([FromBody] GroupWithUsers request)
        {
            // Every action here returns 200 with true regardless of input; nothing is written or
            // read yet.
            return Ok(true);
        }
        /// <summary>
        /// DELETE a User from a Group
        /// </summary>

        [HttpDelete("user")]
        public ActionResult<bool> DeleteUser(Guid userGuid)
        {
            // userGuid binds from the query string; a missing value binds as Guid.Empty rather
            // than failing.
            return Ok(true);
        }

        /// <summary>
        /// DELETE selected Users from the DB
        /// </summary>

        [HttpDelete("users")]
        public ActionResult<bool> DeleteUsers([FromBody] DeleteUsersRequest request)
        {
            return Ok(true);
        }

        /// <summary>
        /// DELETE a Group from the DB
        /// </summary>
        [HttpDelete("group")]
        public ActionResult<bool> DeleteGroup(int GroupID)
        {
            return Ok(true);
        }
        /// <summary>
        /// DELETE selected Groups from the DB
        /// </summary>

        [HttpDelete("groups")]
        public ActionResult<bool> DeleteGroups([FromBody] DeleteGroupsRequest request)
        {
            return Ok(true);
        }

        /// <summary>
        /// DELETE all existing presences from the DB
        /// </summary>
        [HttpDelete("presence")]
        public ActionResult<bool> DeletePresence()
        {
            return Ok(true);
        }

        /// <summary>
        /// GET all the Groups with their respective Users from the DB!
        /// </summary>
        /// <returns>Response object with the specific Group model</returns>
        [HttpGet]
        public ActionResult<IEnumerable<GroupCon>> getGroupsWithUsers()
        {
            return Ok(true);
        }
        /// <summary>
        /// GET a User, searching by GUID
        /// </summary>
        [HttpGet("user/{userGuid}")]
        public ActionResult<User> GetUserByGuid(Guid userGuid)
        {
            // Route value must parse as a Guid or the route does not match.
            return Ok(true);
        }
    }
}
