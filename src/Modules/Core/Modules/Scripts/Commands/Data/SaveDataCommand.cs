/*
 * Command that holds a storage backend and a persistence object, for saving player data when it
 * runs.
 */
using Raldetra.Core.Commands;
using Raldetra.Storage;

namespace Modules.Core.Modules.Scripts.Commands.Data
{
	public class SaveDataCommand : AbstractCommand
	{
		private readonly IStorage _storage;
		private readonly IPersistence _data;

		public SaveDataCommand(IStorage storage, IPersistence data)
		{
			_storage = storage;
			_data = data;
		}
		
		public override void Execute()
		{
			_storage.Save(_data);
			OnCompleted(true);
		}
	}
}
