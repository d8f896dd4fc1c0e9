using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

/// <summary>
/// Group operations. Implementations return domain copies, not stored entities.
/// </summary>
public interface IGroupUseCase
{
    /// <summary>
    /// получает список всех групп
    /// </summary>
    /// <returns></returns>
    public List<Group> GetAllGroups();
    
    /// <summary>
    /// получает список всех групп с их пользователями
    /// </summary>
    /// <returns></returns>
    public List<GroupCon> GetAllGroupsWithUsers();
    
    /// <summary>
    /// удаляет одну группу и его пользователей по ID
    /// </summary>
    /// <param name="groupID"></param>
    public bool RemoveGroupByID(int groupID);
    
        
    /// <summary>
    /// удаляет пользователей по ID группы
    /// </summary>
    /// <param name="groupID"></param>
    public bool RemoveUsersByGroup(int groupID);

    /// <summary>
    /// Implementations may return the updated values without persisting them.
    /// </summary>
    public Group UpdateGroup(Group group);

    /// <summary>
    /// Получение группы по ID
    /// </summary>
    /// <param name="groupID"></param>
    /// <returns></returns>
    public Group GetGroupById(int groupID);

    /// <summary>
    /// Создает группу по имени
    /// </summary>
    /// <param name="Name"></param>
    public bool CreateGroup(string Name);
}
