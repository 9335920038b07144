/*
 * Loads the embedded TaskDelete.g.xaml definition into this activity instance, so the workflow
 * body comes from XAML rather than code. InitializeComponent runs from the constructor and again
 * from EndInit, but its flag lets only the first call read the resource that FindResource locates.
 * InArg carries the Task passed in.
 */
using System;
using System.Activities;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xaml;
using System.Xaml.Permissions;
using Model.Models;

namespace BasicFlows.Workflows
{
    [ComVisible(false)]
    public class TaskDelete : Activity, ISupportInitialize
    {
        private bool _contentLoaded;

        public TaskDelete()
        {
            InitializeComponent();
        }

        public System.Activities.InArgument<Model.Models.Task> InArg { get; set; }

        /// <summary>
        /// RootObjectInstance makes the XAML populate this object instead of creating a new one,
        /// and the finally block disposes the readers and the writer.
        /// </summary>
        [DebuggerNonUserCode]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            Stream resourceStream = typeof(TaskDelete).Assembly.GetManifestResourceStream(FindResource());

            XmlReader reader = null;
            XamlReader xamlReader = null;
            XamlObjectWriter writer = null;

            try
            {
                XamlSchemaContext schemaContext = XamlStaticHelperNamespace._XamlStaticHelper.SchemaContext;
                reader = XmlReader.Create(resourceStream);

                XamlXmlReaderSettings readerSettings = new XamlXmlReaderSettings();
                readerSettings.LocalAssembly = Assembly.GetExecutingAssembly();
                readerSettings.AllowProtectedMembersOnRoot = true;
                xamlReader = new XamlXmlReader(reader, schemaContext, readerSettings);

                XamlObjectWriterSettings writerSettings = new XamlObjectWriterSettings();
                writerSettings.RootObjectInstance = this;
                writerSettings.AccessLevel = XamlAccessLevel.PrivateAccessTo(typeof(TaskDelete));
                writer = new XamlObjectWriter(schemaContext, writerSettings);
                XamlServices.Transform(xamlReader, writer);
            }
            finally
            {
              if (reader != null)
              {
                  reader.Dispose();
              }

              if (xamlReader != null)
              {
                  ((System.IDisposable)(xamlReader)).Dispose();
              }

              if (writer != null)
              {
                  ((System.IDisposable)(writer)).Dispose();
              }
            }
        }

        private string FindResource()
        {
            string[] resources = typeof(TaskDelete).Assembly.GetManifestResourceNames();

            for (int resourceIndex = 0; resourceIndex < resources.Length; resourceIndex++)
            {
                string resource = resources[resourceIndex];

                if (resource.Contains(".TaskDelete.g.xaml") || resource.Equals("TaskDelete.g.xaml"))
                {
                    return resource;
                }
            }

            throw new System.InvalidOperationException("Resource not found.");
        }

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
              InitializeComponent();
        }
    }
}
