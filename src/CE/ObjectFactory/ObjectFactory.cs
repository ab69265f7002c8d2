using CE.Interface;
using System;
using System.Collections.Generic;

namespace CE.ObjectFactory
{
    /// <summary>
    /// Hands out a new instance of the class registered for an interface on every call.
    /// </summary>
    public class ObjectFactory
    {
        private readonly Dictionary<Type, Func<IObjectBase>> mappings = new Dictionary<Type, Func<IObjectBase>>();

        public void Register<TInterface, TClass>()
            where TInterface : IObjectBase
            where TClass : TInterface, new()
        {
            mappings[typeof(TInterface)] = () => new TClass();
        }

        public T GetObject<T>() where T : IObjectBase
        {
            return (T)mappings[typeof(T)]();
        }
    }
}
