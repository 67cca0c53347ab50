using System;

namespace ControlLibrary2015.Common.DeepClone
{
    /// <summary>
    /// Закрывает глубокое клонирование на уровне полей, классов, свойств и интерфейсов
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Interface, Inherited = false)]
    public sealed class ShallowCloneAttribute : Attribute { }
}
