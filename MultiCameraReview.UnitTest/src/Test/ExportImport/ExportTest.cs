/*
 * Exports the current configuration to an XML file and checks the result, once for existence and
 * once against an XSD schema. Init runs once per fixture and fills the SessionManager and
 * PlayerConfigurationManager singletons and the ServerManager list, so both tests export the same
 * state. Each test writes to the same fixed path and TearDown deletes that file after every test,
 * so neither test sees the other's output. The Ignore attribute makes NUnit skip the whole
 * fixture, and RequiresSTA asks for a single-threaded apartment thread.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using MultiCameraReview.Client;
using MultiCameraReview.Common;
using MultiCameraReview.Common.ImportExport;
using MultiCameraReview.Common.Message;
using NUnit.Framework;
using ObroRen;
namespace MultiCameraReview.Test.ExportImport
{
    [TestFixture]
    [RequiresSTA]
    [Ignore("Export.xsd modification is require - to many delta from XD code")]
    public class ExportTest
    {
        private const string ExportFilePath = @"c:\test.xml";
        /// <summary>
        /// Relative path, resolved against the test process's current directory rather than the
        /// assembly location.
        /// </summary>
        private const string XSDPath = @"..\BinU\ExportValidator.xsd";
        private const int DefaultBank = 1;
        private const int DefaultPage = 1;
        private const bool UpdateAddKwdOnClip = true;
        private const bool UpdateAddKwdOnMark = true;
        private const bool AutomaticArchive = false;
        private const string DefaultResolution = "LoRes";
        private const bool IsCustom = false;
        private const string AutoClipContent = "Recorder name";
        /// <summary>
        /// The same value is used as the serial number of the server added in Init, so the attached
        /// server and the registered server carry matching numbers.
        /// </summary>
        private const int ServerId = 123456;
        private const int RemoteId = 1;
        private const string MtpcAddress = "192.168.1.1";


        /// <summary>
        /// Runs once before all tests in the fixture; because the managers are singletons,
        /// everything configured here is shared by both tests and is not reset between them.
        /// </summary>
        [TestFixtureSetUp]
        public void Init()
        {
            MultireviewInstaller.Bootstrap();

            var clipDest = new ConfigFileRootServerConnSettingClipDestination
            {
                Bank = DefaultBank,
                Page = DefaultPage
            };

            var playlistDest = new ConfigFileRootServerConnSettingPlayListDestination
            {
                Bank = DefaultBank,
                Page = DefaultPage
            };

            var autoClip = new AutoClipTemplate(IsCustom)
            {
                Content = AutoClipContent
            };

            var attached = new ConfigFileRootServerConnSettingAttachedServer
            {
                ServerID = ServerId,
                RemoteID = RemoteId,
                ServerMtpcIp = MtpcAddress
            };

            // The session is loaded first and then configured with the constants declared above.
            SessionManager.Instance.LoadNewSession(false);
            SessionManager.Instance.SetAutomaticArchive(AutomaticArchive);
            SessionManager.Instance.SetDefaultResolution(DefaultResolution);
            SessionManager.Instance.SetClipDestination(clipDest);
            SessionManager.Instance.SetPlstDestination(playlistDest);
            SessionManager.Instance.UpdateAddKwdOnClip(UpdateAddKwdOnClip);
            SessionManager.Instance.UpdateAddKwdOnMark(UpdateAddKwdOnMark);
            SessionManager.Instance.UpdateAutoClipNaming(autoClip);
            SessionManager.Instance.SetAttachedServer(attached);

            // Name and IP fields are zero-filled byte arrays of the sizes given; only the serial
            // number, mode, type and version flags carry values.
            ServerManager.AddServer(new LAL_SERVERINFO
            {
                pName_c = new byte[32],
                SerialNumber_U32 = 123456,

                pIpAddress_GBE1 =  new byte[4],
                pIpAddress_MTPC = new byte[4],
                configMode = LAL_CFGMODE.LAL_CFG_MODE_MULTICAM_LSM,
                bHaveLowRes = 1,
                serverType = LAL_SERVERTYPE.LAL_SERVERTYPE_XT3_6U,
                MulticamVersion_U32 = 1310720
            });

            // The player configuration is built up through this sequence of calls, ending with a
            // single page added under the name "test".
            PlayerConfigurationManager.Instance.StartNewConfig();
            PlayerConfigurationManager.Instance.BuildConfigurateBasket();
            PlayerConfigurationManager.Instance.BuildDefaultPlayerConfig(false);
            PlayerConfigurationManager.Instance.ClonePlayerConfig();
            PlayerConfigurationManager.Instance.InsertNewPage(PageType.PageOne, "test");
        }


        /// <summary>
        /// Deletes the exported file after each test
        /// </summary>
        [TearDown]
        public void TearDown()
        {
            // The check lets teardown pass quietly when a test failed before the export wrote
            // anything.
            if (File.Exists(ExportFilePath))
            {
                File.Delete(ExportFilePath);
            }
        }

        [Test]
        [Category("Integration")]
        public void ExportConfig()
        {
            // Only the file's presence is asserted; its content is checked by ValidateConfig.
            ExportService.Export(ExportFilePath);
            Assert.IsTrue(File.Exists(ExportFilePath));
        }

        [Test]
        [Category("Integration")]
        public void ValidateConfig()
        {
            ExportService.Export(ExportFilePath);
            Assert.IsTrue(IsValidXml(ExportFilePath, XSDPath));
        }

        /// <summary>
        /// Returns false only when validation throws XmlSchemaValidationException; a missing or
        /// malformed XML file or schema raises other exceptions, which escape and fail the test
        /// instead.
        /// </summary>
        private static bool IsValidXml(string xmlFilePath, string xsdFilePath)
        {
            try
            {
                var xmlFile = XDocument.Load(xmlFilePath);
                var schemas = new XmlSchemaSet();
                // The empty target namespace registers the schema for elements in no namespace.
                schemas.Add(string.Empty, xsdFilePath);
                // With a null handler, the first validation error is thrown as
                // XmlSchemaValidationException rather than collected.
                xmlFile.Validate(schemas, null);

            }
            catch (XmlSchemaValidationException)
            {
                return false;
            }

            return true;
        }
    }
}
