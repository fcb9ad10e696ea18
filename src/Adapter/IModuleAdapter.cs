using System;
using Framework;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace Adapter
{
    /// <summary>
    /// Lets script classes implement Framework.IModule. ILRuntimeHelper creates it by name
    /// ("Adapter." + type name + "Adapter").
    /// </summary>
    public class IModuleAdapter : CrossBindingAdaptor
    {
        public override Type BaseCLRType
        {
            get { return typeof(IModule); }
        }

        public override Type AdaptorType
        {
            get { return typeof(Adaptor); }
        }

        public override object CreateCLRInstance(AppDomain appdomain, ILTypeInstance instance)
        {
            return new Adaptor(instance);
        }

        /// <summary>
        /// The CLR object that stands for a script IModule instance.
        /// </summary>
        public class Adaptor : IModule, CrossBindingAdaptorType
        {
            private readonly ILTypeInstance m_instance;

            public Adaptor(ILTypeInstance instance)
            {
                m_instance = instance;
            }

            public ILTypeInstance ILInstance
            {
                get { return m_instance; }
            }
        }
    }
}
