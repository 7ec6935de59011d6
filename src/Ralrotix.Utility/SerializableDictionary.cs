using System.Collections.Generic;

namespace Ralrotix.Utility
{
    /// <summary>
    /// 可序列化的字典
    /// </summary>
    public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }
}
