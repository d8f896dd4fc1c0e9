/*
 * Domain-side group with a required ID and name, used by repository interfaces.
 */
namespace Demo.Domain.Models;

public class GroupLocalEntity
{
    public required int ID { get; set; }
    public required string Name { get; set; }
}
