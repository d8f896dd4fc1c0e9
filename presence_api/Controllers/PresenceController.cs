/*
 * Serves presence reports and presence changes under api/Presence. It reads presence for a group
 * over an optional date range, generates records for a span of lessons on a date, deletes records
 * by group, user or date range, and handles the PATCH check. Each action parses its date strings
 * from the query or body into DateOnly and returns 400 if parsing fails. It then calls
 * PresenceUseCase and maps a false result to 404 with a logged warning. DateOnly.TryParse follows
 * the server's current culture, so the accepted date formats depend on it.
 */
using Demo.Domain.Models;
using Demo.Domain.UseCase;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Numerics;

namespace presence_api.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class PresenceController : ControllerBase
    {
        private readonly PresenceUseCase _presenceUseCase;
        private readonly ILogger<PresenceController> _logger;
        public PresenceController(PresenceUseCase presenceUseCase, ILogger<PresenceController> logger)
        {
            _presenceUseCase = presenceUseCase;
            _logger = logger;
        }

        /// <param name="groupID">Айди группы</param>
        /// <param name="start">Начало отрезка</param>
        /// <param name="end">Конец отрезка</param>
        /// <param name="userGuid"> Guid ученика при получении отчета об отдельном ученике</param>
        [HttpGet]
        public ActionResult<PresenceGet> GetPresence(int groupID, string? start = null, string? end = null, Guid userGuid = default)
        {
            PresenceGet presence = null;
            // A range is applied only when both start and end are given. If just one is sent, both
            // are ignored and the use case receives nulls, so the report has no date limit.
            if (start != null && end != null)
            {
                DateOnly startDate;
                if (!DateOnly.TryParse(start, out startDate)) return BadRequest("Invalid start date");
                DateOnly endDate;
                if (!DateOnly.TryParse(end, out endDate)) return BadRequest("Invalid end date");
                // userGuid defaults to Guid.Empty when it is not sent and is passed through
                // unchanged in both branches. How an empty Guid narrows the report is decided by
                // the use case.
                presence = _presenceUseCase.GetPresencebyAll(groupID,startDate, endDate, userGuid);
            }
            else
                presence = _presenceUseCase.GetPresencebyAll(groupID,null, null, userGuid);
             
            // presence is sent with 200 even if the use case returns null.
            return Ok(presence);
        }

        [HttpPost("generate")]
        public ActionResult<bool> GeneratePresence([FromBody] PresencePost request)
        {
            if (request == null)
            {
                _logger.LogWarning("GeneratePresence: Invalid request");
                return BadRequest("Invalid request");
            }
            DateOnly date;
            // The date is validated before the use case is called, so nothing is generated for an
            // unparsable date. The lesson numbers and group ID are passed on without checks.
            if (!DateOnly.TryParse(request.date, out date)) return BadRequest("Invalid date");
            bool result = _presenceUseCase.GeneratePresence(request.firstLesson, request.lastLesson, request.groupID, date);
            return Ok(result);
        }

        [HttpDelete("group")]
        public ActionResult<bool> DeletePresenceByGroup(int groupID)
        {
            bool isRemoved = _presenceUseCase.DeletePresenceByGroup(groupID);
            if (!isRemoved)
            {
                _logger.LogWarning("DeletePresenceByGroup: Presence with groupID '{groupID}' not found", groupID);
                return NotFound("Presence not found");
            }
            // Returning the bool relies on the implicit conversion to ActionResult<bool>, which
            // yields a 200 response whose body is true.
            return isRemoved;
        }


        [HttpDelete ("user")]
        public ActionResult<bool> DeletePresenceByUser(Guid userGuid)
        {
            bool isRemoved = _presenceUseCase.DeletePresenceByUser(userGuid);
            if (!isRemoved)
            {
                _logger.LogWarning("DeletePresenceByUser: Presence with userGuid '{userGuid}' not found", userGuid);
                return NotFound("Presence not found");
            }
            return isRemoved;
        }

        [HttpDelete("range")]
        public ActionResult<bool> DeletePresenceByRange([FromBody] PresenceDeleteByRange request)
        {
            DateOnly start;
            // Both dates must parse, but there is no check that start does not fall after end.
            if (!DateOnly.TryParse(request.start, out start)) return BadRequest("Invalid start date");
            DateOnly end;
            if (!DateOnly.TryParse(request.end, out end)) return BadRequest("Invalid end date");
            bool isRemoved = _presenceUseCase.DeletePresenceByRange(start, end);
            if (!isRemoved)
            {
                _logger.LogWarning("DeletePresenceByRange: Presence with range '{start}' - '{end}' not found", start, end);
                return NotFound("Presence not found");
            }
            return isRemoved;
        }


        [HttpPatch]
        public ActionResult<bool> UpdatePresence([FromBody] PresenceUpdate request)
        {
            DateOnly date;
            if (!DateOnly.TryParse(request.date, out date)) return BadRequest("Invalid date");
            // The PATCH outcome is whatever IsAttedance returns for these lessons, date and user.
            // True gives 200 with true, and false gives 404.
            bool isAttendance = _presenceUseCase.IsAttedance(request.firstLesson, request.lastLesson, date, request.UserGuid);
            if (!isAttendance)
            {
                _logger.LogWarning("UpdatePresence: Presence with data from request not found");
                return NotFound("Presence not found");
            }
            return isAttendance;
        }
    }
}
