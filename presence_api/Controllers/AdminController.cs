/*
 * Exposes administrative HTTP endpoints under api/Admin. They create a group together with its
 * users, delete users, groups and presence records, and read groups and single users. Each action
 * checks its input and passes the work to GroupUseCase, UserUseCase or PresenceUseCase, which
 * arrive through the constructor. It then turns the boolean or object they return into a 200, 400
 * or 404 response. The controller keeps no state besides these injected services, so each request
 * depends only on what the use cases and their storage report.
 */
using Demo.Domain.Models;
using Demo.Domain.UseCase;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace presence_api.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class AdminController : ControllerBase
    {
        private readonly GroupUseCase _groupUseCase;
        private readonly UserUseCase _userUseCase;
        private readonly PresenceUseCase _presenceUseCase;
        private readonly ILogger<PresenceController> _logger;

        public AdminController(GroupUseCase groupUseCase, UserUseCase userUseCase, PresenceUseCase presenceUseCase, ILogger<PresenceController> logger)
        {
            _groupUseCase = groupUseCase;
            _userUseCase = userUseCase;
            _presenceUseCase = presenceUseCase;
            _logger = logger;
        }


        [HttpPost]
        public ActionResult<bool> CreateGroup([FromBody] GroupWithUsers request)
        {
            // A missing body or an empty group name stops the request with 400 before anything is
            // written, so neither the group nor any user is created.
            if (request == null || string.IsNullOrEmpty(request.GroupName))
            {
                _logger.LogWarning("CreateGroup: Invalid request");
                return BadRequest("Invalid request");
            }
            // The group is created first, and its boolean is what the response returns. The users
            // below are created whatever that result is, and their individual CreateUser outcomes
            // are not reported.
            bool result = _groupUseCase.CreateGroup(request.GroupName);
            foreach (UserRequest user in request.Users)
            {
                // Each user gets a fresh Guid generated here. Its Group value is copied from the
                // user's own entry in the body rather than taken from the newly created group.
                User user1 = new User { FIO = user.FIO, Guid = Guid.NewGuid(), Group = user.Group };
                _userUseCase.CreateUser(user1);
            }
            return Ok(result);
        }

        [HttpDelete("user")]
        public ActionResult<bool> DeleteUser(Guid userGuid)
        {
            // userGuid is a simple parameter bound from the query string, so a request without it
            // binds as Guid.Empty and is rejected here.
            if (userGuid == Guid.Empty)
            {
                _logger.LogWarning("DeleteUser: Invalid Guid or empty");
                return BadRequest("Invalid request");
            }

            bool isRemoved = _userUseCase.RemoveUserByGuid(userGuid);
            if (!isRemoved)
            {
                _logger.LogWarning("DeleteUser: User with Guid '{UserGuid}' not found", userGuid);
                return NotFound("User not found");
            }
            return Ok(true);
        }

        [HttpDelete("users")]
        public ActionResult<bool>  DeleteUsers ([FromBody] DeleteUsersRequest request)
        {
            if (request == null)
            {
                _logger.LogWarning("DeleteUsers: Invalid request");
                return BadRequest("Invalid request");
            }
            // Removal stops at the first Guid that is not found and returns 404, and users removed
            // earlier in the list stay removed. For the list [a, b, c] with b missing, a is
            // deleted and c is never touched. An empty list returns 200 with true.
            foreach (Guid userGuid in request.UsersGuid)
            {
                bool isRemoved = _userUseCase.RemoveUserByGuid(userGuid);
                if (!isRemoved)
                {
                    _logger.LogWarning("DeleteUsers: User with Guid '{UserGuid}' not found", userGuid);
                    return NotFound("User not found");
                }
            }
            return Ok(true);
        }

        [HttpDelete("group")]
        public ActionResult<bool> DeleteGroup(int GroupID)
        {
            // GroupID comes from the query string and is not validated here; a request without it
            // binds as 0 and is passed on to the use case unchanged.
            bool isRemoved = _groupUseCase.RemoveGroupByID(GroupID);
            if (!isRemoved)
            {
                _logger.LogWarning("DeleteGroup: Group with GroupID '{GroupID}' not found", GroupID);
                return NotFound("Group not found");
            }
            return Ok(true);
        }

        [HttpDelete("groups")]
        public ActionResult<bool> DeleteGroups([FromBody] DeleteGroupsRequest request)
        {
            if (request == null)
            {
                _logger.LogWarning("DeleteGroups: Invalid request");
                return BadRequest("Invalid request");
            }
            // Same partial behaviour as DeleteUsers: groups before the first unknown ID are
            // already removed when 404 is returned, and later IDs are not attempted.
            foreach (int groupID in request.GroupIDs)
            {
                bool isRemoved = _groupUseCase.RemoveGroupByID(groupID);
                if (!isRemoved)
                {
                    _logger.LogWarning("DeleteGroup: Group with GroupID '{GroupID}' not found", groupID);
                    return NotFound("Group not found");
                }
            }
            return Ok(true);
        }

        [HttpDelete("presence")]
        public ActionResult<bool> DeletePresence()
        {
            // There is no check or logging here: whatever boolean the use case returns is sent
            // with 200, including false.
            return Ok(_presenceUseCase.DeletePresence()); 
        }

        /// <summary>
        /// Получить все группы и их состав
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult<IEnumerable<GroupCon>> getGroupsWithUsers()
        {
            // The result of GetAllGroupsWithUsers is sent as is with 200, so an empty collection
            // is still a success.
            return Ok(_groupUseCase.GetAllGroupsWithUsers());
        }

        [HttpGet("user/{userGuid}")]
        public ActionResult<User> GetUserByGuid(Guid userGuid)
        {
            User user = _userUseCase.GetUserByGuid(userGuid);
            if (user != null)
            {
                _logger.LogWarning("found");
                return Ok(user);
            }
            else
            {
                _logger.LogWarning("GetUserByGuid: User with Guid '{UserGuid}' not found", userGuid);
                return NotFound("User not found");
            }
        }
    }
}
