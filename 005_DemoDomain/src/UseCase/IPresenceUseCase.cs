using Demo.Domain.Models;

namespace Demo.Domain.UseCase;

/// <summary>
/// Attendance queries, deletions and generation of attendance records.
/// </summary>
public interface IPresenceUseCase
{   
    /// <summary>
    /// Получает все посещения по определенной группе
    /// </summary>
    /// <param name="groupID">ID группы, по которой нужно получить посещения.</param>
    /// <returns>Список посещений для указанной группы.</returns>
    public List<Presence> GetPresenceByGroup(int groupID);
    
    /// <summary>
    /// Получает все посещения по определенной группе за текущий день
    /// </summary>
    /// <param name="groupID">ID группы, по которой нужно получить посещения.</param>
    /// <returns>Список посещений для указанной группы.</returns>
    public List<Presence> GetPresenceByGroupByTime(int groupID, DateOnly date);

    /// <summary>
    /// Получает все посещения по определенному пользователю
    /// </summary>
    /// <param name="userGuid">ID пользователя, по которому нужно получить посещения.</param>
    /// <returns>Список посещений для указанного пользователя.</returns>
    public List<Presence> GetPresenceByUser(Guid userGuid);

    /// <summary>
    /// Получает все отсутствующие посещения для указанного пользователя.
    /// </summary>
    /// <param name="userGuid">ID пользователя, по которому нужно получить посещения.</param>
    /// <returns>Список отсутствующих посещений для указанного пользователя.</returns>
    public List<Presence> GetFalsePresenceByUser(Guid userGuid);

    /// <summary>
    /// Получает все отсутствующие посещения для указанной группы.
    /// </summary>
    /// <param name="groupID">ID группы, по которой нужно получить посещения.</param>
    /// <returns>Список отсутствующих посещений для указанной группы.</returns>
    public List<Presence> GetFalsePresenceByGroup(int groupID);

    /// <summary>
    /// Получает все посещения с фильтрацией по диапазону дат, группе или пользователю.
    /// </summary>
    /// <param name="start">Начальная дата для фильтрации. Может быть null.</param>
    /// <param name="end">Конечная дата для фильтрации. Может быть null.</param>
    /// <param name="GroupID">ID группы для фильтрации. Может быть null.</param>
    /// <param name="userGuid">ID пользователя для фильтрации. Может быть null.</param>
    /// <returns>Список посещений с учетом указанных фильтров.</returns>
    public PresenceGet GetPresencebyAll(
        int GroupID,
        DateOnly? start = null,
        DateOnly? end = null,
        Guid userGuid = new Guid());
    
    /// <summary>
    /// Удаляет все посещения (используется для тестирования).
    /// </summary>
    /// <returns>Возвращает <c>true</c> если операция выполнена успешно.</returns>
    public bool DeletePresence();

    /// <summary>
    /// Удаляет все посещения для указанной группы.
    /// </summary>
    /// <param name="groupID">ID группы, для которой нужно удалить посещения.</param>
    /// <returns>Возвращает <c>true</c> если операция выполнена успешно.</returns>
    public bool DeletePresenceByGroup(int groupID);

    /// <summary>
    /// Удаляет все посещения для указанного пользователя.
    /// </summary>
    /// <param name="userGuid">ID пользователя, для которого нужно удалить посещения.</param>
    /// <returns>Возвращает <c>true</c> если операция выполнена успешно.</returns>
    public bool DeletePresenceByUser(Guid userGuid);

    /// <summary>
    /// Удаляет все посещения в указанном диапазоне дат.
    /// </summary>
    /// <param name="start">Начальная дата для удаления посещений.</param>
    /// <param name="end">Конечная дата для удаления посещений.</param>
    /// <returns>Возвращает <c>true</c> если операция выполнена успешно.</returns>
    public bool DeletePresenceByRange(DateOnly start, DateOnly end);

    /// <summary>
    /// Изменяет статус посещаемости пользователя.
    /// </summary>
    /// <param name="UserGuid">ID пользователя, для которого нужно изменить статус.</param>
    /// <returns>Возвращает <c>true</c> если операция выполнена успешно.</returns>
    public bool IsAttedance(int firstLesson, int lastLesson, DateOnly date, Guid UserGuid);
    
    /// <summary>
    /// Генерация посещений по группе за день
    /// </summary>
    public bool GeneratePresence(int firstLesson, int lastLesson, int groupID, DateOnly date);
    
        
    /// <summary>
    /// Генерация посещений по группе за неделю
    /// </summary>
    public bool GeneratePresenceWeek(int firstLesson, int lastLesson, int groupID, DateOnly date);
}
