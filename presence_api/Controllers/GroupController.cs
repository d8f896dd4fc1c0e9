/*
 * Serves the list of all groups at GET api/Group by returning whatever GroupUseCase.GetAllGroups
 * yields, wrapped in a 200 response with no filtering.
 */
using Demo.Domain.Models;
using Demo.Domain.UseCase;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace presence_api.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class GroupController : ControllerBase
    {
        private readonly GroupUseCase _groupUseCase;


        public GroupController(GroupUseCase groupUseCase)
        {
            _groupUseCase = groupUseCase;

        }


        [HttpGet]
        public ActionResult<IEnumerable<Group>> getGroups()
        {
            return Ok(_groupUseCase.GetAllGroups());
        }

    }
}
