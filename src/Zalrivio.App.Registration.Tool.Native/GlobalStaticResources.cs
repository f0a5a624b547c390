/*
 * Sets up shared XAML resources for this assembly once: the static constructor calls Initialize,
 * which asks the Uno and then the Uno Toolkit resource holders to initialize, register default
 * styles and register dictionaries by source, in that order. RegisterDefaultStyles and
 * RegisterResourceDictionariesBySource here only set their own flags, so any later call to them
 * does nothing.
 */
#pragma warning disable CS1591

namespace Zalrivio.App.Registration.Tool.Native
{
	using global::Zalrivio.App.Registration.Tool.Native;
	using global::System;
	using global::System.Linq;
	using global::Microsoft.UI.Xaml;
	using global::Microsoft.UI.Xaml.Controls;
	using global::Microsoft.UI.Xaml.Controls.Primitives;
	using global::Microsoft.UI.Xaml.Data;
	using global::Microsoft.UI.Xaml.Media;
	using global::Microsoft.UI.Xaml.Input;
	using global::Microsoft.UI.Xaml.Media.Animation;

	public sealed class GlobalStaticResources
	{
		static bool _initialized;
		static bool _stylesRegistered;
		static bool _dictionariesRegistered;

		/// <summary>
		/// Parse context tagged with this assembly's name, created once for the class.
		/// </summary>
		internal static global::Uno.UI.Xaml.XamlParseContext __ParseContext_ { get; } = new global::Uno.UI.Xaml.XamlParseContext { AssemblyName = "Zalrivio.App.Registration.Tool.Native" };

		static GlobalStaticResources()
		{
			Initialize();
		}

		public static void Initialize()
		{
			if (!_initialized)
			{
				// The flag is set before the calls below, so a call to Initialize made while they
				// run returns at once instead of starting the work again.
				_initialized = true;

				global::Uno.UI.GlobalStaticResources.Initialize();
				global::Uno.UI.Toolkit.GlobalStaticResources.Initialize();

				global::Uno.UI.GlobalStaticResources.RegisterDefaultStyles();
				global::Uno.UI.Toolkit.GlobalStaticResources.RegisterDefaultStyles();

				global::Uno.UI.GlobalStaticResources.RegisterResourceDictionariesBySource();
				global::Uno.UI.Toolkit.GlobalStaticResources.RegisterResourceDictionariesBySource();
			}
		}

		/// <summary>
		/// This method can be invoked by application startup code to trigger the loading of default styles eagerly.
		/// </summary>
		public static void RegisterDefaultStyles()
		{
			if (!_stylesRegistered)
			{
				_stylesRegistered = true;
			}
		}

		/// <summary>
		/// This method can be invoked by application startup code to trigger the loading of resources eagerly.
		/// </summary>
		public static void RegisterResourceDictionariesBySource()
		{
			if (!_dictionariesRegistered)
			{
				_dictionariesRegistered = true;

			}
		}

		internal static void RegisterResourceDictionariesBySourceLocal()
		{
		}
	}
}

#pragma warning restore CS1591
