/*
 * Reads embedded resources from an assembly and text files from disk, writing Begin, Success and
 * End trace lines through the supplied log writer. The set of resource names is read once in the
 * constructor, and later lookups check against it, so a name missing from the manifest fails
 * without touching the assembly. Any failure inside a load, including the not-found case, is
 * rethrown as a ResourceAccessException that wraps the original. The End line is written in
 * finally, whether or not the load succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Bradario.Common.Logging;

namespace Bradario.Common.Resources
{
    public class ResourceProvider
    {
        #region Attributes

        public Assembly Container { get; private set; }
        public String ContainerName { get; private set; }

        public ISet<String> ResourceNames { get; private set; }
        public ILogWriter Log { get; private set; }

        #endregion Attributes

        #region Constructors

        /// <summary>
        /// Falls back to the executing assembly, which is the one containing this class, not the
        /// caller's.
        /// </summary>
        public ResourceProvider(ILogWriter log)
            : this(null, log) { }

        public ResourceProvider(Assembly container, ILogWriter log)
        {
            this.Container = container ?? Assembly.GetExecutingAssembly();
            this.ContainerName = this.Container.GetName().Name;
            // The log is stored as given; every load writes through it, so it must not be null.
            this.Log = log;
            this.ResourceNames = getResourceNames();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// The caller owns the returned stream and must dispose it.
        /// </summary>
        public Stream GetStream(String resourceName)
        {
            var value = Stream.Null;

            // A null, empty or whitespace name returns Stream.Null with no logging and no
            // exception.
            if (!String.IsNullOrWhiteSpace(resourceName))
            {
                try
                {
                    Log.Write(LogEvent.Trace, MessageFormats.LoadResourceBegin, resourceName);

                    if (ResourceNames.Contains(resourceName))
                    {
                        value = this.Container.GetManifestResourceStream(resourceName);
                        value.Position = 0;
                    }
                    else
                    {
                        // Thrown inside the try, so the catch wraps it again: the caller gets a
                        // ResourceAccessException whose InnerException is this not-found one.
                        throw new ResourceAccessException(String.Format(MessageFormats.ResourceNameNotFound, ContainerName, resourceName));
                    }

                    Log.Write(LogEvent.Trace, MessageFormats.LoadResourceSuccess, resourceName, value.Length);
                }
                catch (Exception e)
                {
                    throw new ResourceAccessException(e, resourceName);
                }
                finally
                {
                    Log.Write(LogEvent.Trace, MessageFormats.LoadResourceEnd);
                }
            }

            return value;
        }

        /// <summary>
        /// Unlike GetStream, a null or blank name is not filtered first; it misses the name set and
        /// fails as not found.
        /// </summary>
        public String GetText(String resourceName)
        {
            String value = null;

            try
            {
                Log.Write(LogEvent.Trace, MessageFormats.LoadResourceBegin, resourceName);

                if (ResourceNames.Contains(resourceName))
                {
                    using (var stream = Container.GetManifestResourceStream(resourceName))
                    {
                        // StreamReader defaults to UTF-8 and honours a byte order mark; both the
                        // stream and the reader are disposed before the text is returned.
                        using (var reader = new StreamReader(stream))
                        {
                            value = reader.ReadToEnd();
                        }
                    }
                }
                else
                {
                    throw new ResourceAccessException(String.Format(MessageFormats.ResourceNameNotFound, ContainerName, resourceName));
                }

                Log.Write(LogEvent.Trace, MessageFormats.LoadResourceSuccess, resourceName, value.Length);
            }
            catch (Exception e)
            {
                throw new ResourceAccessException(e, resourceName);
            }
            finally
            {
                Log.Write(LogEvent.Trace, MessageFormats.LoadResourceEnd);
            }

            return value;
        }

        /// <summary>
        /// Path.Combine runs outside any try, so a null path array or element throws
        /// ArgumentNullException directly rather than a ResourceAccessException.
        /// </summary>
        public String LoadText(params String[] paths)
        {
            return LoadText(Path.Combine(paths));
        }

        public String LoadText(String fileName)
        {
            // ASCII decoding turns bytes above 127 into question marks, unless the file starts
            // with a byte order mark, which StreamReader honours.
            return LoadText(fileName, Encoding.ASCII);
        }

        /// <summary>
        /// Reads the whole file at once; a missing or unreadable file surfaces as a
        /// ResourceAccessException carrying the file name.
        /// </summary>
        public String LoadText(String fileName, Encoding encoding)
        {
            String value = null;

            try
            {
                Log.Write(LogEvent.Trace, MessageFormats.LoadFileBegin, fileName);

                using (var reader = new StreamReader(fileName, encoding))
                {
                    value = reader.ReadToEnd();
                }

                Log.Write(LogEvent.Trace, MessageFormats.LoadFileSuccess, fileName, value.Length);
            }
            catch (Exception e)
            {
                throw new ResourceAccessException(e, fileName);
            }
            finally
            {
                Log.Write(LogEvent.Trace, MessageFormats.LoadFileEnd);
            }

            return value;
        }

        private ISet<String> getResourceNames()
        {
            var value = new HashSet<String>();

            try
            {
                // Falls back to an empty array so the name set is never null; the HashSet compares
                // names ordinally, so lookups are case-sensitive.
                var resources = this.Container.GetManifestResourceNames() ?? new String[] { };
                value.UnionWith(new HashSet<String>(resources));
            }
            catch (Exception e)
            {
                // The exception carries the assembly name and the cause's message, so a failure
                // here fails the constructor.
                throw new ResourceAccessException(e, MessageFormats.GetResourceNamesFailure, ContainerName, e.Message);
            }

            return value;
        }

        #endregion Methods

        #region Utilities

        private sealed class MessageFormats
        {
            public const String ResourceNameNotFound = "Resource name not found in assembly manifest. (AssemblyName='{0}', ResourceName='{1}')";
            public const String GetResourceNamesFailure = "Failure getting assembly manifest resource names. (AssemblyName='{0}', Message='{1}')";

            public const String LoadResourceBegin = "Begin loading resource. (ResourceName='{0}')";
            public const String LoadResourceSuccess = "Success loading resource. (ResourceName='{0}', Length={1})";
            public const String LoadResourceFailure = "Failure loading resource. (ResourceName='{0}')";
            public const String LoadResourceError = "Error loading resource. (ResourceName='{0}', Message='{1}')";
            public const String LoadResourceEnd = "End loading resource.";

            public const String LoadFileBegin = "Begin loading file. (FileName='{0}')";
            public const String LoadFileSuccess = "Success loading file. (FileName='{0}', Length={1})";
            public const String LoadFileFailure = "Failure loading file. (FileName='{0}')";
            public const String LoadFileError = "Error loading file. (FileName='{0}', Message='{1}')";
            public const String LoadFileEnd = "End loading file.";
        }

        #endregion Utilities
    }
}
