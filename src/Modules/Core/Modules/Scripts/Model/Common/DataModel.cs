/*
 * Generic wrapper exposing saved data of type T, set only from inside.
 */
namespace Modules.Core.Modules.Scripts.Model.Common
{
    public class DataModel<T> : DataModel where T : new()
    {
        public T Data { get; private set; } = new T();

        public override object Persistence
        {
            get => Data;
            set => Data = (T)value;
        }
    }
}
