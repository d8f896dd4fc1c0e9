namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
	// Таблица Групп
    public class GroupDAO
    {
		// Первичный ключ
        public int ID { get; set; }

		// Название 
        public string Name { get; set; }

		// Навигация
		public IEnumerable<UserDAO> Users { get; set; }

	}
}
