/*
 * Exports a group's attendance to an Excel sheet and reads attendance records for a user or a
 * group. ExcelExport calls GetPresenceByGroup, writes the sheet with EPPlus, then makes two
 * ExcelRepository.Save calls. Both readers open their own DemoDbContext and load each stored row
 * with its user and group. They then map it to a domain Presence, turning the stored absence flag
 * into an attendance flag.
 */
using Demo.Data.Repository;
using Demo.Domain.Models;
using Microsoft.EntityFrameworkCore;
using OfficeOpenXml;

namespace Demo.Domain.UseCase
{
    public class AdminUseCase : IAdminUseCase
    {
        public bool ExcelExport(int groupID)
        {
            // EPPlus needs its license set before any ExcelPackage is used, so this call comes
            // first.
            ExcelPackage.License.SetNonCommercialOrganization("Example Organization");
            
            // This relative path resolves against the process working directory. The folder is
            // created if missing, and an earlier export's file is replaced, not loaded.
            var folderPath = "TempExcelFiles"; 
            var filePath = Path.Combine(folderPath, "SampleScript.xlsx");
            Directory.CreateDirectory(folderPath);
            // File.Delete does nothing when the file is absent, so the first export does not fail
            // here.
            File.Delete(filePath);

            var presences = GetPresenceByGroup(groupID);

            // Distinct keeps the order in which each date first appears in the results, and that
            // order sets the date columns. With no records the list is empty and only the two
            // fixed headers are written.
            var dates = presences.Select(x => x.Date).Distinct().ToList();

            // Create a new Excel package
            using (var package = new ExcelPackage(new FileInfo(filePath)))
            {
                var worksheet = package.Workbook.Worksheets.Add("Worksheet1");

                worksheet.Cells[1, 1].Value = "ФИО";
                worksheet.Cells[1, 2].Value = "Группа";
                
                for (var i = 0; i < dates.Count; i++)
                {
                    // Dates start at column 3 because columns 1 and 2 hold name and group. With
                    // dates [d1, d2], d1 heads column 3 and d2 heads column 4.
                    worksheet.Cells[1, i + 3].Value = dates[i].ToShortDateString(); 
                }
                
                
                // Each record gets its own row, i + 2, below the header, so a user with three
                // lessons fills three rows.
                for (var i = 0; i < presences.Count; i++)
                {
                    for (int j = 0; j < dates.Count; j++)
                    {                    
                        // Name and group are written on the first pass of the inner loop. Later
                        // passes see a non-null cell and skip.
                        if (worksheet.Cells[i + 2, 1].Value == null)
                        {
                            worksheet.Cells[i + 2, 1].Value = presences[i].User.FIO;
                            worksheet.Cells[i + 2, 2].Value = presences[i].User.Group.Name;
                        }
                    
                        // Only the column whose date matches this record gets a value. For
                        // example, record 0 dated d2 writes "True" or "False" to row 2, column 4,
                        // and its other date cells stay empty.
                        if (presences[i].Date == dates[j])
                        {
                            worksheet.Cells[i + 2, j + 3].Value = presences[i].IsAttedance == true ? "True" : "False";
                        }
                    }
                }
                
                package.Save();
            }

            // Runs after package.Save and the end of the using block, so the sheet has already
            // been written to disk.
            var excelRepository = new ExcelRepository();
            
            excelRepository.Save("Presence");

            excelRepository.Save(null, "Users");
           
            
            // Returns true whenever the steps above finish. Any exception from the file, database
            // or repository calls propagates instead.
            return true;
        }

        public List<Presence> GetPresenceByUser(Guid userGuid)
        {
            using var context = new DemoDbContext();

            // Filtering on UserGuid before Include still loads User and Group for the matched
            // rows, and the mapping below reads both.
            var query = context.Presence
                .Where(presence => presence.UserGuid == userGuid)
                .Include(presence => presence.User)
                .ThenInclude(user => user.Group);

            // ToList runs the query once while the context is alive, and the loop works only on
            // the loaded rows.
            var presences = query.ToList();

            List<Presence> result = new List<Presence>();
            
            foreach (var presence in presences)
            {
                // IsAttedance is the opposite of the stored IsAbsent column.
                var temp = new Presence()
                {
                    Date = presence.DateTime,
                    IsAttedance = !presence.IsAbsent,
                    LessonNumber = presence.LessonNumber,
                    User = new User()
                    {
                        FIO = presence.User.FIO,
                        Guid = presence.User.Guid,
                        Group = new Group()
                        {
                            ID = presence.User.GroupID,
                            Name = presence.User.Group.Name,
                        }
                    }
                };
                        
                result.Add(temp);
            }
            
            return result;
        }

        public List<Presence> GetPresenceByGroup(int groupID)
        {
            using var context = new DemoDbContext();
            
            // Include brings each row's User and Group so the mapping can read
            // presence.User.Group.Name. The filter goes through the user's GroupID, so records of
            // users in other groups are excluded.
            var query = context.Presence
                .Include(presence => presence.User)  // Eager load related User
                .ThenInclude(user => user.Group) // Eager load related Group
                .Where(presence => presence.User.GroupID == groupID);  // Filter by groupID

            var presences = query.ToList();

            List<Presence> result = new List<Presence>();

            foreach (var presence in presences)
            {
                // Uses the same mapping as GetPresenceByUser: Group.ID comes from the user's
                // GroupID column and Name from the loaded Group.
                var temp = new Presence()
                {
                    Date = presence.DateTime,
                    IsAttedance = !presence.IsAbsent,
                    LessonNumber = presence.LessonNumber,
                    User = new User()
                    {
                        FIO = presence.User.FIO,
                        Guid = presence.User.Guid,
                        Group = new Group()
                        {
                            ID = presence.User.GroupID,
                            Name = presence.User.Group.Name,
                        }
                    }
                };
                        
                result.Add(temp);
            }
            
            return result;
        }
    }
}
