/*
 * Drives the web API end to end through an in-memory test server built from Program in the
 * Development environment. Each test starts from the empty tables that the DatabaseTest base
 * constructor prepares before this class's fields are set. CreateGroup posts a group with its
 * students and reads back every group, which gives the tests the generated IDs and Guids they
 * need. The tests check the found, missing and malformed paths of the lookup and delete endpoints,
 * the attendance report's filters after generation and marking, and that Swagger UI is served.
 */
using System.Net;
using System.Net.Http.Json;
using Demo.Domain.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Presence.Tests;

/// <summary>The web API over HTTP: the real Program on PostgreSQL.</summary>
public class ApiTests : DatabaseTest, IDisposable
{
    /// <summary>
    /// xUnit builds a new class instance per test, so each test gets its own host; the Development
    /// environment is what the Swagger test relies on.
    /// </summary>
    private readonly WebApplicationFactory<Program> _factory = new WebApplicationFactory<Program>()
        .WithWebHostBuilder(builder => builder.UseEnvironment("Development"));
    private readonly HttpClient _client;

    /// <summary>
    /// The client targets the test server, so the relative URLs below resolve against it without a
    /// real port.
    /// </summary>
    public ApiTests() => _client = _factory.CreateClient();

    /// <summary>
    /// Disposing the factory shuts down this test's host.
    /// </summary>
    public void Dispose() => _factory.Dispose();

    private async Task<List<GroupCon>> CreateGroup(string name, params string[] students)
    {
        // Each student is sent with a nested Group whose ID is 0 and whose Name repeats the group
        // name.
        var body = new { GroupName = name, Users = students.Select(fio => new { FIO = fio, Group = new { ID = 0, Name = name } }) };
        // The admin endpoint answers with a JSON boolean; anything but true fails the test here.
        Assert.True(await (await _client.PostAsJsonAsync("api/Admin", body)).Content.ReadFromJsonAsync<bool>());
        // Returns every group, not only the new one; on the first call after the base truncates
        // the tables, that is a one-element list, so callers index [0].
        return (await _client.GetFromJsonAsync<List<GroupCon>>("api/Admin"))!;
    }

    /// <summary>
    /// DeleteAsync sends no body, so the bulk deletes, which take their IDs in JSON, build the
    /// request by hand.
    /// </summary>
    private Task<HttpResponseMessage> Delete(string url, object body) =>
        _client.SendAsync(new HttpRequestMessage(HttpMethod.Delete, url) { Content = JsonContent.Create(body) });

    [Fact]
    public async Task CreatesGroupWithStudentsAndListsIt()
    {
        var groups = await CreateGroup("IP-21", "Ivanov", "Petrov");

        // Sorted before comparing, since the order of the returned students is not asserted.
        Assert.Equal(["Ivanov", "Petrov"], Assert.Single(groups).Users.Select(u => u.FIO).Order());
        Assert.Equal("IP-21", Assert.Single((await _client.GetFromJsonAsync<List<Group>>("api/Group"))!).Name);
    }

    [Fact]
    public async Task GetsStudentByGuidOr404()
    {
        var student = (await CreateGroup("IP-21", "Ivanov"))[0].Users[0];

        Assert.Equal("Ivanov", (await _client.GetFromJsonAsync<User>($"api/Admin/user/{student.Guid}"))!.FIO);
        // A freshly generated Guid matches no student and must give 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"api/Admin/user/{Guid.NewGuid()}")).StatusCode);
    }

    [Fact]
    public async Task DeletesStudentsWith400And404Paths()
    {
        var users = (await CreateGroup("IP-21", "Ivanov", "Petrov", "Sidorov"))[0].Users;

        // Guid.Empty is rejected as 400 before any lookup; an unknown Guid gives 404.
        Assert.Equal(HttpStatusCode.BadRequest, (await _client.DeleteAsync($"api/Admin/user?userGuid={Guid.Empty}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Admin/user?userGuid={Guid.NewGuid()}")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync($"api/Admin/user?userGuid={users[0].Guid}")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Delete("api/Admin/users", new { UsersGuid = new[] { users[1].Guid, users[2].Guid } })).StatusCode);
        // The first student was already removed, so a bulk delete naming only that Guid finds
        // nothing and gives 404.
        Assert.Equal(HttpStatusCode.NotFound, (await Delete("api/Admin/users", new { UsersGuid = new[] { users[0].Guid } })).StatusCode);

        // The group outlives its students and is listed with an empty Users list.
        Assert.Empty((await _client.GetFromJsonAsync<List<GroupCon>>("api/Admin"))![0].Users);
    }

    [Fact]
    public async Task DeletesGroupsWith404Path()
    {
        await CreateGroup("IP-21", "Ivanov");
        await CreateGroup("IP-22");
        // This third call returns all three groups; the first has one student and the others none.
        var groups = await CreateGroup("IP-23");

        Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync($"api/Admin/group?GroupID={groups[0].ID}")).StatusCode);
        // Repeating the same group delete finds nothing and gives 404.
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Admin/group?GroupID={groups[0].ID}")).StatusCode);
        Assert.Equal(HttpStatusCode.OK, (await Delete("api/Admin/groups", new { GroupIDs = new[] { groups[1].ID, groups[2].ID } })).StatusCode);
        Assert.Empty((await _client.GetFromJsonAsync<List<Group>>("api/Group"))!);
    }

    [Fact]
    public async Task GeneratesReportsAndMarksAbsence()
    {
        var group = (await CreateGroup("IP-21", "Ivanov", "Petrov"))[0];
        var ivanov = group.Users.Single(u => u.FIO == "Ivanov").Guid;
        // Two students with lessons 1 to 3 on the first date give 6 rows, and lesson 1 on the
        // second date adds 2, which makes the 8 asserted below.
        await _client.PostAsJsonAsync("api/Presence/generate", new { firstLesson = 1, lastLesson = 3, groupID = group.ID, date = "2026-12-14" });
        await _client.PostAsJsonAsync("api/Presence/generate", new { firstLesson = 1, lastLesson = 1, groupID = group.ID, date = "2026-12-16" });

        // Marks lessons 2 and 3 of the first date absent for one student only.
        var patch = await _client.PatchAsJsonAsync("api/Presence", new { firstLesson = 2, lastLesson = 3, date = "2026-12-14", UserGuid = ivanov });
        Assert.True(await patch.Content.ReadFromJsonAsync<bool>());

        var all = (await _client.GetFromJsonAsync<PresenceGet>($"api/Presence?groupID={group.ID}"))!;
        // gruop_name is the report's own property name.
        Assert.Equal(("IP-21", 8), (all.gruop_name, all.users.Count));
        // With start and end on the same day and a student filter, 3 rows remain; sorted by lesson
        // they read present, absent, absent.
        var range = (await _client.GetFromJsonAsync<PresenceGet>($"api/Presence?groupID={group.ID}&start=2026-12-14&end=2026-12-14&userGuid={ivanov}"))!;
        Assert.Equal([true, false, false], range.users.OrderBy(u => u.lesson_number).Select(u => u.isAttendance));
    }

    [Fact]
    public async Task DeletesAttendanceWith404WhenNothingMatches()
    {
        var group = (await CreateGroup("IP-21", "Ivanov", "Petrov"))[0];
        // One lesson for two students on two dates gives 4 rows.
        foreach (var date in new[] { "2026-12-14", "2026-12-15" })
            await _client.PostAsJsonAsync("api/Presence/generate", new { firstLesson = 1, lastLesson = 1, groupID = group.ID, date });

        // Removes the first student's 2 rows; the repeat finds none and gives 404.
        Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync($"api/Presence/user?userGuid={group.Users[0].Guid}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Presence/user?userGuid={group.Users[0].Guid}")).StatusCode);
        // A date string with month 15 cannot be read, so the range delete answers 400.
        Assert.Equal(HttpStatusCode.BadRequest, (await Delete("api/Presence/range", new { start = "15.15.2026", end = "2026-12-15" })).StatusCode);
        // Only the second student's row is left on that date; deleting it gives OK, and the same
        // range then gives 404.
        Assert.Equal(HttpStatusCode.OK, (await Delete("api/Presence/range", new { start = "2026-12-15", end = "2026-12-15" })).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await Delete("api/Presence/range", new { start = "2026-12-15", end = "2026-12-15" })).StatusCode);
        // The one row left is the second student's on the first date.
        Assert.Single((await _client.GetFromJsonAsync<PresenceGet>($"api/Presence?groupID={group.ID}"))!.users);
        Assert.Equal(HttpStatusCode.OK, (await _client.DeleteAsync($"api/Presence/group?groupID={group.ID}")).StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Presence/group?groupID={group.ID}")).StatusCode);

        await _client.PostAsJsonAsync("api/Presence/generate", new { firstLesson = 1, lastLesson = 1, groupID = group.ID, date = "2026-12-14" });
        // The admin endpoint clears all attendance and reports true, after which the group report
        // is empty.
        Assert.True(await (await _client.DeleteAsync("api/Admin/presence")).Content.ReadFromJsonAsync<bool>());
        Assert.Empty((await _client.GetFromJsonAsync<PresenceGet>($"api/Presence?groupID={group.ID}"))!.users);
    }

    [Fact]
    public async Task ServesSwaggerUiInDevelopment()
    {
        // The Swagger page answers only because the factory set Development.
        Assert.Equal(HttpStatusCode.OK, (await _client.GetAsync("swagger/index.html")).StatusCode);
    }
}
