/*
 * Starts the WPF application. On startup it builds the static service provider, registers
 * MessageBoxView for the ShowDialog host type, creates MainWindow02 as the main window and shows
 * it. The constructor hooks AssemblyResolve, so an assembly the runtime cannot find is loaded from
 * a .dll embedded in this assembly's manifest resources.
 */
using System;
using System.Linq;
using System.Windows;
using System.Reflection;
using System.Collections.Generic;

using FenvaLix.SLDEditor.Models;
using FenvaLix.SLDEditor.Services;
using FenvaLix.SLDEditor.Views;
using FenvaLix.SLDEditor.GlobalResource;

using Microsoft.Extensions.DependencyInjection;

namespace FenvaLix.SLDEditor
{
    /// <summary>
    /// WPF Application의 공통 설정을 처리하는 클래스
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// Hides Application.Current with a typed version, so callers can reach App members without
        /// casting.
        /// </summary>
        public static new App Current => (App)Application.Current;
        /// <summary>
        /// Set once through ServiceStrapper's ref parameter in ConfigureViewModelLocator. Views and
        /// MainWindow02 read it in their constructors, so it is null until startup has run.
        /// </summary>
        public static IServiceProvider Services;
        public IManagedResource ManagedResources;
        
        private IDialogService _dialogService = default;

        /// <summary>
        /// App 생성자
        /// </summary>
        public App()
        {
            // Hooked in the constructor so the handler is in place before OnStartup runs and
            // before any embedded assembly is first needed.
            AppDomain.CurrentDomain.AssemblyResolve += this.ResolveAssembly;
        }

        /// <summary>
        /// 앱 시작될 때 실행 Event Setting
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            this.InitializeInternal();
        }

        /// <summary>
        /// 서비스 및 Shell 초기화
        /// </summary>
        private void InitializeInternal()
        {
            // Order matters. Initialize and the MainWindow02 constructor both read Services, so
            // the provider must be built first, and the window must exist before OnInitialized
            // shows it.
            this.ConfigureViewModelLocator();
            this.Initialize();
            this.OnInitialized();
        }

        private void OnInitialized() => this.MainWindow?.Show();

        private void Initialize()
        {
            // 기본 기본 서비스 세팅
            this._dialogService = Services.GetService<IDialogService>();
            // GetService<T> returns null when nothing is registered, and the null-conditional then
            // skips the dialog registration.
            this._dialogService?.Register(EDialogHostType.ShowDialog, typeof(MessageBoxView));

            var shell = this.CreateShell();
            if (shell != null) this.InitializeShell(shell);
        }

        private Window CreateShell()
        {
            return new MainWindow02();
        }

        protected virtual void InitializeShell(Window shell) => this.MainWindow = shell;

        private void ConfigureViewModelLocator()
        {
            var _ = new ServiceStrapper(ref Services);
        }

        /// <summary>
        /// 포함된 리소스(.dll)에서 어셈블리 로드
        /// </summary>
        private Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            Assembly thisAssembly = Assembly.GetExecutingAssembly();
            AssemblyName argsName = new AssemblyName(args.Name);
            // For a request such as "Foo, Culture=neutral", argsName.Name is "Foo", so the code
            // looks for a resource whose name ends in "Foo.dll".
            string name = argsName.Name + ".dll";
            IEnumerable<string> names = thisAssembly.GetManifestResourceNames().Where(s => s.EndsWith(name));
            // Returning null tells the runtime that this handler has no match for the request.
            if (!names.Any()) return null;
            var resourceName = names.First();
            using (var stream = thisAssembly.GetManifestResourceStream(resourceName))
            {
                if (stream is null) return null;
                var assemblyData = new byte[stream.Length];
                stream.Read(assemblyData, 0, assemblyData.Length);
                // The whole resource is read into a byte array and loaded from memory, not from a
                // file path.
                return Assembly.Load(assemblyData);
            }
        }
    }
}
