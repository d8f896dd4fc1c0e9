/*
 * Domain-side user whose Equals(UserLocalEntity) compares only Guid, so two instances with
 * different FIO or GroupID but the same Guid count as equal.
 */
using System;

namespace Demo.Domain.Models
{
    public class UserLocalEntity : IEquatable<UserLocalEntity>
    {
        public required string FIO { get; set; }

        public Guid Guid { get; set; }

        public required int GroupID { get; set; }



        public bool Equals(UserLocalEntity? other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Guid.Equals(other.Guid);
        }


    }
}
