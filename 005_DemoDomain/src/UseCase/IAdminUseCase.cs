using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    /// <summary>
    /// Admin-side reads of attendance, plus the spreadsheet export for a group.
    /// </summary>
    public interface IAdminUseCase
    {
        /// <summary>
        /// Выгружает Excel-файл с данными о посещении
        /// </summary>
        /// <returns></returns>
        public bool ExcelExport(int groupID);
        
        /// <summary>
        /// получает информацию о занятиях по пользователю
        /// </summary>
        /// <returns></returns>
        public List<Presence> GetPresenceByUser(Guid userGuid);
        
        /// <summary>
        /// получает информацию о занятиях по группе
        /// </summary>
        /// <returns></returns>
        public List<Presence> GetPresenceByGroup(int groupID);
    }
}
