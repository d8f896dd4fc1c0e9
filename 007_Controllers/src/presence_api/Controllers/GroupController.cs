using Demo.Application.Interfaces;
using Demo.Application.Services;
using Demo.Domain.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

namespace presence_api.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class GroupController : ControllerBase
    {
        /// <summary>
        /// GET all the Groups from the DB!
        /// </summary>
        /// <returns>Response object with the specific Group model</returns>
        [HttpGet]
        public ActionResult<IEnumerable<Group>> getGroups()
        {
            return Ok(true);
        }
    }
}
