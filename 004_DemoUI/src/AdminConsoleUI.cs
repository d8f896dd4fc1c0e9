namespace Demo.UI;

public class AdminConsoleUI
{
    /// <summary>
    /// Body is empty, so calling this performs no export and prints nothing.
    /// </summary>
    public void ExcelExport(int groupID)
    {
    }
}
