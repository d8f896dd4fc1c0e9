/*
 * Builds an attendance spreadsheet for one group and produces presence records enriched with user
 * and group details. ExcelExport takes the group's users and the distinct lesson dates from
 * GetPresenceByGroup. It writes two header rows: each date spans nine lesson columns, and the row
 * below holds lesson numbers 1–9. It then fills one row per user from GetPresenceByUser. Both
 * query methods load every presence from the repository, filter in memory, and rebuild a fresh
 * User and Group for each record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using Demo.Data.Repository;
using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    public class AdminUseCase : IAdminUseCase
    {
        /// <summary>
        /// The admin repository is used here only to look up group names through GetAllGroup.
        /// </summary>
        private readonly IAdminRepository _repositoryAdminImpl;
        private readonly IUserRepository _repositoryUserImpl;
        private readonly IPresenceRepository _repositoryPresenceImpl;

        public AdminUseCase(
            IAdminRepository repositoryAdminImpl, 
            IUserRepository repositoryUserImpl, 
            IPresenceRepository repositoryPresenceImpl)
        {
            _repositoryAdminImpl = repositoryAdminImpl;
            _repositoryUserImpl = repositoryUserImpl;
            _repositoryPresenceImpl = repositoryPresenceImpl;
        }

        public bool ExcelExport(int groupID)
        {
            var users = _repositoryUserImpl.GetUsersByGroupID(groupID);
            var presences = GetPresenceByGroup(groupID);

            
            // Dates are kept in order of first appearance among the presence records, not sorted,
            // so column order follows repository order.
            var dates = new List<DateOnly>(); // Список всех дат занятий
            foreach (var presence in presences)
            {
                if (!dates.Contains(presence.Date))
                {
                    dates.Add(presence.Date);
                }
            }

            // The using declaration disposes the workbook when the method exits, which happens
            // after SaveAs.
            using var workbook = new XLWorkbook();
            var worksheet = workbook.Worksheets.Add(groupID.ToString());

            // Заголовки для групп
            worksheet.Cell(1, 1).Value = "FIO";
            // The name header spans rows 1–2 because row 2 carries the lesson numbers under each
            // date.
            worksheet.Range(1, 1, 2, 1).Merge(); // Пара строк для ФИО
            int dateColIndex = 2;

            foreach (var date in dates)
            {
                worksheet.Cell(1, dateColIndex).Value = date.ToString("dd.MM.yy");
                // Each date block covers columns dateColIndex to dateColIndex+8. For example, the
                // first date gets columns 2–10 and the second gets 11–19.
                worksheet.Range(1, dateColIndex, 1, dateColIndex + 8).Merge(); // Объединяем 9 клеток для 9 занятий
                dateColIndex += 9;
            }

            // Добавляем подзаголовки номеров занятий в строку 2
            int lessonStartIndex = 2;
            // This pass walks the same column sequence as the date loop, so numbers 1–9 line up
            // under their date's merged cell.
            foreach (var date in dates)
            {
                for (int lesson = 1; lesson <= 9; lesson++)
                {
                    worksheet.Cell(2, lessonStartIndex).Value = lesson;
                    lessonStartIndex++;
                }
            }

            // Заполняем данные по каждому студенту
            int startColumn = 2; // Начальная колонка для данных (после ФИО)
            int row = 3; // Начальная строка для пользователей

            foreach (var user in users)
            {
                worksheet.Cell(row, 1).Value = user.FIO;
                // Each user triggers another full scan of all presences.
                var userPresences = GetPresenceByUser(user.Guid);

                foreach (var date in dates)
                {
                    for (int lesson = 1; lesson <= 9; lesson++)
                    {
                        // A cell matches on both date and lesson number. If several records match,
                        // the first one wins, and no match leaves "-" in the cell.
                        var presence = userPresences.FirstOrDefault(p => p.Date == date && p.LessonNumber == lesson);
                        worksheet.Cell(row, startColumn).Value = presence != null ? (presence.IsAttedance ? "Истина" : "Ложь") : "-";
                        startColumn++;
                    }
                }

                row++;
                // Every user row restarts at column 2 so its cells align with the header columns.
                startColumn = 2; // Сбрасываем колонку для следующего пользователя
            }

            // The file is saved by relative path, named from the group ID. Group 5 gives a name
            // ending in _5.xlsx.
            workbook.SaveAs($"gruop_{groupID}.xlsx");
            // Returns true whenever execution reaches here. Repository or ClosedXML errors
            // propagate as exceptions, not as false.
            return true;
        }

        public List<Presence> GetPresenceByUser(Guid userGuid)
        {
            // The user is fetched once and reused for every projected record. The group name
            // lookup calls GetAllGroup per record, and First throws InvalidOperationException if
            // no group has the user's GroupID.
            var user = _repositoryUserImpl.GetUserByGuid(userGuid);
            
            var result = _repositoryPresenceImpl.GetAllPresences()
                .Where(p=>userGuid == p.UserGuid)
                .Select(presence => new Presence()
                {
                    User = new User()
                    {
                        Guid = user.Guid,
                        Group = new Group()
                        {
                            ID = user.GroupID,
                            Name = _repositoryAdminImpl.GetAllGroup()
                                .First(group => group.ID == user.GroupID).Name,
                        },
                        FIO = user.FIO
                    },
                    LessonNumber = presence.LessonNumber,
                    Date = presence.Date,
                    IsAttedance = presence.IsAttedance
                }).ToList();
            
            return result;
            
        }

        public List<Presence> GetPresenceByGroup(int groupID)
        {
            // Group members are materialized once so the membership check and the name lookup
            // below reuse the same list.
            var usersByGroup = _repositoryUserImpl.GetAllUser()
                    .Where(user => user.GroupID == groupID)
                    .ToList(); 
            
            // Only presences whose UserGuid belongs to a group member pass the filter. Because the
            // filter uses that same list, the FIO lookup with First always finds a match.
            var result = _repositoryPresenceImpl.GetAllPresences()
                .Where(x => usersByGroup.Any(user => user.Guid == x.UserGuid))
                .Select(presence => new Presence()
                {
                    User = new User()
                    {
                        Guid = presence.UserGuid,
                        Group = new Group()
                        {
                            ID = groupID,
                            Name = _repositoryAdminImpl.GetAllGroup()
                                .First(group => group.ID == groupID).Name
                        },
                        FIO = usersByGroup
                            .First(user => user.Guid == presence.UserGuid).FIO
                    },
                    LessonNumber = presence.LessonNumber,
                    Date = presence.Date,
                    IsAttedance = presence.IsAttedance
                }).ToList();

            return result;
        }
    }
}
