/*
 * Autofac module that makes the global settings object resolvable both as itself and as the core
 * settings type.
 */
using Autofac;
using System.Reflection;
using System.ComponentModel;
using System.Windows;

namespace Ellenia.Shelter.Gui
{
    public class Container : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.Register((x) => { return Model.Global.Settings; }).AsSelf().As<Core.Services.Model.CoreSettings>();
        }
    }
}
