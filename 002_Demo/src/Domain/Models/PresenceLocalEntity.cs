/*
 * Attendance mark for one user, date and lesson; IsAttedance is optional and defaults to false.
 */
using System;

namespace Demo.Domain.Models
{
    public class PresenceLocalEntity
    {
		public required Guid UserGuid { get; set; }
		public bool IsAttedance { get; set; }
		public required DateOnly Date { get; set; }
		public required int LessonNumber { get; set; }


	}
}
