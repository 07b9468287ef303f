namespace Singleton
{
	/// <summary>
	/// One T for plain classes, made on first use.
	/// </summary>
	public class SingletonWithoutMono<T> where T : class, new()
	{
		static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new T();
				}
				return _instance;
			}
		}
	}
}
