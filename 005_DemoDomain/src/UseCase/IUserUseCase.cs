using Demo.Domain.Models;

namespace Demo.Domain.UseCase
{
    /// <summary>
    /// User operations. Implementations map repository entities into domain User objects.
    /// </summary>
    public interface IUserUseCase
    {        
        /// <summary>
        /// Получает пользователя по его идентификатору.
        /// </summary>
        /// <param name="userGuid">Гуид пользователя.</param>
        /// <returns>Информация о пользователе.</returns>
        User GetUserByGuid(Guid userGuid);

        /// <summary>
        /// Получает список всех пользователей.
        /// </summary>
        /// <returns>Список всех пользователей.</returns>
        List<User> GetAllUsers();
        
        /// <summary>
        /// Получает список пользователей, принадлежащих к определённой группе.
        /// </summary>
        /// <param name="groupID">Идентификатор группы для фильтрации пользователей.</param>
        /// <returns>Список пользователей, состоящих в указанной группе.</returns>
        List<User> GetUsersByGroupID(int groupID);
        
        /// <summary>
        /// Создает нового пользователя.
        /// </summary>
        /// <param name="user">Объект пользователя для создания.</param>
        /// <returns>True если пользователь создан успешно, иначе false.</returns>
        bool CreateUser(User user);
        
        /// <summary>
        /// Creates a user from a name and a group name rather than a User object. The group is
        /// looked up by its name.
        /// </summary>
        bool CreateUserUI(string FIO, string GroupName);

        /// <summary>
        /// Удаляет пользователя по его ID.
        /// </summary>
        /// <param name="userGuid">ID пользователя для удаления.</param>
        /// <returns>True если пользователь был удалён успешно, иначе false.</returns>
        bool RemoveUserByGuid(Guid userGuid);

        /// <summary>
        /// Удаляет пользователя по ФИО и ID группы.
        /// </summary>
        /// <param name="FIO">ФИО пользователя для удаления.</param>
        /// <param name="groupID">ID группы, к которой принадлежит пользователь.</param>
        /// <returns>True если пользователь был удалён успешно, иначе false.</returns>
        bool RemoveUserByFIOnGroup(string FIO, int groupID);
        
        /// <summary>
        /// Implementations may return a copy of the argument without persisting it.
        /// </summary>
        User UpdateUser(User user);
    }
}
