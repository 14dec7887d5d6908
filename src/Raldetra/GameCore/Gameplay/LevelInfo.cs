/*
 * Stores the level config that a level's component works with. The base class keeps it untyped,
 * and the generic subclass also keeps it cast to T, setting and clearing both together.
 */
namespace Raldetra.GameCore.Gameplay
{
	using System;
	using LevelConfig = Configs.LevelsConfig.LevelConfig;
	using UnityEngine;
	using Object = UnityEngine.Object;

	/// <summary>
	/// Информация об игровой сессии
	/// </summary>
	public class LevelInfo : MonoBehaviour
	{
		protected LevelConfig BaseLevelConfig { get; private set; }
		
		public virtual void Initialize(LevelConfig config = null)
		{
			BaseLevelConfig = config;
		}

		public virtual void DeInitialize()
		{
			BaseLevelConfig = null;
		}

		protected virtual void Tick()
		{
			
		}
	}

	public abstract class LevelInfo<T> : LevelInfo where T : LevelConfig
	{
		protected T LevelConfig { get; private set; }

		public sealed override void Initialize(LevelConfig config)
		{
			// The cast throws if config is some other LevelConfig type, while null passes through
			// as null.
			LevelConfig = (T)config;

			base.Initialize(config);
		}

		public sealed override void DeInitialize()
		{
			LevelConfig = null;
			
			base.DeInitialize();
		}
	}
}
