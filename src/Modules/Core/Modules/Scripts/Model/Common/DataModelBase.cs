/*
 * Base of the saved data objects: its Persistence is what the storage keeps, Save writes it back.
 */
using Raldetra.Storage;

namespace Modules.Core.Modules.Scripts.Model.Common
{
    public abstract class DataModel : IPersistence
    {
        private IStorage m_storage;

        public abstract object Persistence { get; set; }
        public bool JustCreate { get; set; }

        public void Save() => m_storage?.Save(this);

        // Creates the data object and reads it back from the storage.
        public static T Load<T>(IStorage storage) where T : DataModel, new()
        {
            var model = new T { m_storage = storage };
            storage.Load(model);
            return model;
        }
    }
}
