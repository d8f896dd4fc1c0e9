using Microsoft.VisualBasic;
using System;

namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
    // Таблица присутствия
    public class PresenceDAO
    {
		// Ключ 

		// ключ пользователя(GUID)
		public Guid UserGuid { get; set; }

		
		/// <summary>
		/// True when the student was present at this lesson.
		/// </summary>
		public bool IsAttedance { get; set; }

		// ключ даты
		public DateOnly Date { get; set; }

		
		// ключ номер урока
		public int LessonNumber { get; set; }

		// Навигация
		public UserDAO userDAO { get; set; }
	}
}
