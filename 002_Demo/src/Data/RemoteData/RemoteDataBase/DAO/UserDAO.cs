namespace Demo.Data.RemoteData.RemoteDataBase.DAO
{
	//Таблица юзера
    public class UserDAO
    {
		/// <summary>
		/// Not a key: several students may share the same FIO.
		/// </summary>
		public string FIO { get; set; }

		// ключ юзера
		public Guid Guid { get; set; }

		// навигация на группу
		public int GroupID { get; set; }

		// навигация с группы
		public GroupDAO Group { get; set; }
	}
}
