/*
 * Domain-side group holding only ID and Name, both required at construction.
 */
using Microsoft.EntityFrameworkCore;

namespace Demo.Domain.Models
{
    public class GroupLocalEntity
    {
        public required int ID { get; set; }
        public required string Name { get; set; }

        
    }
}
