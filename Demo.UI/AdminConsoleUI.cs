using Demo.Domain.UseCase;

namespace Demo.UI;

public class AdminConsoleUI
{
    private readonly IAdminUseCase _adminService;

    public AdminConsoleUI(IAdminUseCase adminService)
    {
        _adminService = adminService;
    }

    /// <summary>
    /// Writes the group's attendance to gruop_{groupID}.xlsx in the working directory and prints
    /// the file's path.
    /// </summary>
    public void ExcelExport(int groupID)
    {
        _adminService.ExcelExport(groupID);
        Console.WriteLine($"Посещаемость группы {groupID} выгружена в {Path.GetFullPath($"gruop_{groupID}.xlsx")}");
    }
}
