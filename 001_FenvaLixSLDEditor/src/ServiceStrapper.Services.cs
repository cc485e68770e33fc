using System;
using FenvaLix.SLDEditor.Services;
using FenvaLix.SLDEditor.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace FenvaLix.SLDEditor
{
    public partial class ServiceStrapper
    {
        /// <summary>
        /// Every service is a singleton: the views and MainModel resolve the child view models
        /// separately and must get the same instances.
        /// </summary>
        private static IServiceProvider GetServiceProvider()
        {
            return new ServiceCollection()
                .AddSingleton<IDialogService, DialogService>()
                .AddSingleton<IModbusService, ModbusService>()
                .AddSingleton<MainViewModel>()
                .AddSingleton<ComponentViewModel>()
                .AddSingleton<SLDSettingViewModel>()
                .AddSingleton<CanvasSettingViewModel>()
                .AddSingleton<GuideViewModel>()
                .BuildServiceProvider();
        }
    }
}
