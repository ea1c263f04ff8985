/*
 * Checks how configuration reaches the logger. The section handler turns the section XML into a
 * LoggingImplementationConfig, or refuses a section that breaks its schema. The manager reads the
 * provider from the test app.config. The factory returns LogContextHelperApi by default and
 * reports an unknown type named in appSettings. LogContextHelperApi refuses a provider it cannot
 * create. Tests that change shared settings restore them in finally blocks.
 */
using System;
using System.Configuration;
using System.Xml;
using Xunit;

using Minerex.Financial.Core.Logging.Configuration;

// LogContextHelper reads the configuration once per process, so no test may change it while
// another runs.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Minerex.Financial.Core.Logging.Tests
{
	public class ConfigurationTests
	{
		private const string RecordingProvider = "Minerex.Financial.Core.Logging.Tests.RecordingTraceListener, Minerex.Financial.Core.Logging.Tests";

		/// <summary>
		/// Builds the node that SecuritySectionHandler.Create parses: the section element wrapped
		/// around the given children.
		/// </summary>
		private static XmlNode Section(string content)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml("<Minerex.Financial.Core.LoggingImplementation>" + content + "</Minerex.Financial.Core.LoggingImplementation>");
			return document.DocumentElement;
		}

		[Fact]
		public void SectionHandlerReadsTheProvider()
		{
			object config = new SecuritySectionHandler().Create(null, null, Section("<LoggingImplementationProvider>Some.Listener, Some</LoggingImplementationProvider>"));

			Assert.Equal(new LoggingImplementationConfig("Some.Listener, Some"), config);
		}

		[Theory]
		[InlineData("<LoggingImplementationProvider>Some.Listener, Some</LoggingImplementationProvider><Unknown />")]
		[InlineData("")]
		public void SectionBreakingTheSchemaIsRefused(string content)
		{
			// Both an unknown child element and an empty section are refused. The outer message
			// names the section and then repeats the inner exception's message.
			ConfigurationErrorsException e = Assert.Throws<ConfigurationErrorsException>(() => new SecuritySectionHandler().Create(null, null, Section(content)));

			Assert.Equal("Error validating <Minerex.Financial.Core.LoggingImplementation> configuration section in application configuration file: " + e.InnerException.Message, e.Message);
		}

		[Fact]
		public void ManagerReadsTheApplicationConfigurationFile()
		{
			LoggingImplementationConfigManager.Refresh();

			Assert.Equal(RecordingProvider, LoggingImplementationConfigManager.Configuration.LoggingImplementationProvider);
		}

		[Fact]
		public void FactoryLoadsTheConfiguredImplementation()
		{
			// With no TDLSLogContextHelperImplementation setting, the factory returns the built-in
			// implementation.
			Assert.IsType<LogContextHelperApi>(new LogContextHelperFactory().CreateLogContextHelper());

			ConfigurationManager.AppSettings.Set("TDLSLogContextHelperImplementation", "No.Such.Helper, No.Such.Assembly");
			try
			{
				ConfigurationException e = Assert.Throws<ConfigurationException>(() => new LogContextHelperFactory().CreateLogContextHelper());
				Assert.Equal("Error loading LogContextHelper Implementation Type: No.Such.Helper, No.Such.Assembly.", e.Message);
			}
			finally
			{
				// Setting the key back to null restores the default for the tests that run after
				// this one.
				ConfigurationManager.AppSettings.Set("TDLSLogContextHelperImplementation", null);
			}
		}

		[Fact]
		public void ProviderThatCannotBeCreatedIsRefused()
		{
			ILoggingImplementationConfig saved = LoggingImplementationConfigManager.Configuration;
			// Swaps in a provider name that cannot be resolved, so LogContextHelperApi's
			// constructor wraps the failure. The saved configuration goes back in finally.
			LoggingImplementationConfigManager.Configuration = new LoggingImplementationConfig("No.Such.Listener, No.Such.Assembly");
			try
			{
				ConfigurationErrorsException e = Assert.Throws<ConfigurationErrorsException>(() => new LogContextHelperApi());
				Assert.Equal("Unable to create Logging Implementation Provider.", e.Message);
			}
			finally
			{
				LoggingImplementationConfigManager.Configuration = saved;
			}
		}
	}
}
