// Stand-in for Unity's UnityEngine.Serialization.FormerlySerializedAsAttribute: the old name of a
// serialized field. The scripts only import the namespace, which this type makes exist.
using System;

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
    }
}
