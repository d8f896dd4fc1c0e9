/*
 * Domain-side attendance mark; user, date and lesson must be set, and attendance defaults to true.
 */
using System;

namespace Demo.Domain.Models
{
    public class PresenceLocalEntity
    {
        public required Guid UserGuid { get; set; }
        public bool IsAttedance { get; set; } = true;
        public required DateOnly Date { get; set; }
        public required int LessonNumber { get; set; }
    }
}
