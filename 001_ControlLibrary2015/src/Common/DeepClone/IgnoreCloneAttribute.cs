using System;

namespace ControlLibrary2015.Common.DeepClone
{
    /// <summary>
    /// Игнорирование свойств, полей и классов при глубоком копировании
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, Inherited = false)]
    public class IgnoreCloneAttribute : Attribute { }
}
