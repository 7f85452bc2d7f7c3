/*
 * Wraps one cached resource with a status flag. Manager creates entries through CreateInstance,
 * which marks them Cached, and flags them ShouldBeDispose before disposing them.
 */
using System;

namespace Obremex.LuckyDraw.ResourceCache
{
	public class Entity
	{
		protected Status			_Status;
		public Object			_Resource;

		public Entity()
		{
			_Status = Status.None;
		}

		//附加已经创建好的资源
		public static Entity CreateInstance(object res)
		{
			return new Entity { _Resource = res, _Status = Status.Cached };
		}

		public bool IsShouldBeDispose
		{
			get { return _Status == Status.ShouldBeDispose; }
		}

		public void DoShouldBeDispose()
		{
			_Status = Status.ShouldBeDispose;
		}

		/// <summary>
		/// _Resource must be null or IDisposable, or the cast throws. Setting it to null makes a
		/// second call return early.
		/// </summary>
		public void Dispose()
		{
			System.IDisposable instance = (System.IDisposable)_Resource;
			if (instance == null) { return; }
			instance.Dispose();
			_Resource = null;
		}


	}
}
