using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;

using Minerex.Financial.Core.Logging.Properties;

namespace Minerex.Financial.Core.Logging.Configuration
{
	/// <summary>
	///		Configuration handler for the &lt;Minerex.Financial.Core.LoggingImplementation&gt; configuration
	///		section.
	/// </summary>
	public class SecuritySectionHandler : IConfigurationSectionHandler
	{
		#region IConfigurationSectionHandler Members

		/// <summary>
		/// Validation runs before parsing so schema errors surface with the section node attached
		/// rather than as deserialization failures.
		/// </summary>
		public virtual object Create(object parent, object configContext, XmlNode section)
		{
			ValidateXmlSection(section);

			return ParseXmlSection(section);
		}
		#endregion

		#region Protected Members

		/// <summary>
		///		validates the configuration file against to ILoggingImplementationConfig interface Schema
		/// </summary>
		/// <param name="xml">Xml from the configuration file</param>
		protected virtual void ValidateXmlSection(IXPathNavigable xml)
		{
			XmlNode section = ((XmlNode)xml);

			try
			{
				//	Load the memory stream into a validating reader
				XmlReaderSettings rs = new XmlReaderSettings();

				// Auto conformance lets the reader accept the section node's OuterXml as a
				// fragment or a document.
				rs.ConformanceLevel = ConformanceLevel.Auto;
				rs.ValidationType = ValidationType.Schema;

				// The schema set reads the whole schema here, so its reader and stream are closed after.
				using(XmlReader xsd = GetXsdFromResource())
				{
					rs.Schemas.Add(null, xsd);
				}

				// The reader only validates while it is read, so the empty loop below consumes the
				// whole section to trigger every schema check.
				using(XmlReader r = XmlReader.Create(new StringReader(section.OuterXml), rs))
				{
					do { 
					} while(r.Read());
				}
			}
			catch (XmlException x)
			{
				// Both XML and schema errors become ConfigurationErrorsException carrying the
				// section node, so the message can point at the configuration file.
				throw(new ConfigurationErrorsException(string.Format(Resources.Culture, Resources.ExceptionValidatingConfiguration, x.Message), x, section));
			}
			catch (XmlSchemaValidationException x)
			{
				throw(new ConfigurationErrorsException(string.Format(Resources.Culture, Resources.ExceptionValidatingConfiguration, x.Message), x, section));
			}
		}

		/// <summary>
		///		Parses the configuration file against to ILoggingImplementationConfig interface 
		/// </summary>
		/// <param name="xml">Xml from the configuration file</param>
		protected virtual ILoggingImplementationConfig ParseXmlSection(System.Xml.XmlNode xml)
		{
			try
			{
				XmlSerializer xmlSerializer = new XmlSerializer(typeof(LoggingImplementationConfig));
				// The section's root element must match the XmlRoot name on
				// LoggingImplementationConfig or Deserialize throws InvalidOperationException.
				ILoggingImplementationConfig config = (ILoggingImplementationConfig)xmlSerializer.Deserialize(new StringReader(xml.OuterXml));
				return(config);
			}
			catch(System.InvalidOperationException iox)
			{
				throw(new ConfigurationErrorsException(Resources.ExceptionDeserializingConfiguration, iox));
			}
		}
		#endregion

		#region Private Members

		private const string XSD_FILE_NAME = @"Configuration.xsd";

		/// <summary>
		///		Loads the configuration schema from the embedded resource.
		/// </summary>
		/// <returns>XmlReader of the xsd</returns>
		private XmlReader GetXsdFromResource()
		{
			XmlTextReader reader;
			string path = null;
			try
			{
				Assembly assembly = this.GetType().Assembly;
				// The resource name is resolved relative to this runtime type's namespace, so a
				// subclass in another namespace or assembly looks up a different resource.
				Stream stream = assembly.GetManifestResourceStream(this.GetType(), XSD_FILE_NAME);
				reader = new XmlTextReader(stream);
			}
			catch(FileLoadException fle)
			{
				throw(new ConfigurationErrorsException(string.Format(Resources.Culture, Resources.ExceptionLoadingConfigurationSchema, path), fle));
			}
			catch(FileNotFoundException fnf)
			{
				throw(new ConfigurationErrorsException(string.Format(Resources.Culture, Resources.ExceptionLoadingConfigurationSchema, path), fnf));
			}
			catch(Exception e)
			{
				throw(new ConfigurationErrorsException(string.Format(Resources.Culture, Resources.ExceptionLoadingConfigurationSchema, path), e));
			}

			return(reader);
		}
		#endregion
	} 
}
