// The helper that a XAML build generates into the workflows' assembly.
using System;
using System.Activities;
using System.Reflection;
using System.Xaml;
using System.Xml;
using System.Xml.Serialization;

namespace XamlStaticHelperNamespace
{
    internal class _XamlStaticHelper
    {
        // One a thread: Mono's XamlSchemaContext is not safe for concurrent use.
        [ThreadStatic]
        private static XamlSchemaContext _schemaContext;

        static _XamlStaticHelper()
        {
            // Mono's XamlLanguage types share one XamlSchemaContext, which adds IXmlSerializable to
            // its type list at their first IsXData: added here once, no thread adds it while another reads.
            XamlLanguage.Object.SchemaContext.GetXamlType(typeof(IXmlSerializable));
        }

        internal static XamlSchemaContext SchemaContext
        {
            get
            {
                if (_schemaContext == null)
                {
                    _schemaContext = new XamlSchemaContext();
                }
                return _schemaContext;
            }
        }

        /// <summary>
        /// Fills a workflow that has no generated InitializeComponent from its embedded
        /// ".&lt;Name&gt;.g.xaml" markup.
        /// </summary>
        internal static void InitializeComponent(Activity root)
        {
            string name = root.GetType().FullName + ".g.xaml";
            XamlXmlReaderSettings readerSettings = new XamlXmlReaderSettings();
            readerSettings.LocalAssembly = Assembly.GetExecutingAssembly();
            XamlObjectWriterSettings writerSettings = new XamlObjectWriterSettings();
            writerSettings.RootObjectInstance = root;
            using (XmlReader reader = XmlReader.Create(root.GetType().Assembly.GetManifestResourceStream(name)))
            using (XamlXmlReader xamlReader = new XamlXmlReader(reader, SchemaContext, readerSettings))
            using (XamlObjectWriter writer = new XamlObjectWriter(SchemaContext, writerSettings))
            {
                XamlServices.Transform(xamlReader, writer);
            }
        }
    }
}
