/*
 * Gives typed, read-only access to the resources embedded in the assembly under the base name
 * ZalleLia.Properties.Resources. Every property goes through ResourceManager, which builds one
 * manager on first use and keeps it. Each lookup passes Culture, so setting Culture changes which
 * localized resource all later reads choose. One property returns raw bytes; the others cast the
 * stored object to a Bitmap.
 */
namespace ZalleLia.Properties {
    using System;

    /// <summary>
    /// Strongly typed access to the editor's resources (Properties/Resources.resx).
    /// </summary>
    internal class Resources {

        /// <summary>
        /// Null until ResourceManager is first read; after that this one manager serves every
        /// lookup in the class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null by default, in which case ResourceManager.GetObject uses the current thread's UI
        /// culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Creation waits for the first property read, so no resources are loaded before
                // they are needed. The base name must match the embedded resource name, or every
                // later lookup throws MissingManifestResourceException.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ZalleLia.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            // Affects only lookups made after it is set; objects already returned keep the culture
            // they were read with.
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Stored as a byte array rather than an image, so callers decode it themselves. The cast
        /// yields null if the name is absent and throws InvalidCastException if the stored object
        /// is not a byte[].
        /// </summary>
        internal static byte[] transparent_1x1 {
            get {
                return ((byte[])(ResourceManager.GetObject("transparent_1x1", resourceCulture)));
            }
        }

        /// <summary>
        /// Like every Bitmap property below, this looks the name up again on each read and casts
        /// the result. A name missing from the resources gives null rather than an exception.
        /// </summary>
        internal static System.Drawing.Bitmap undo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("undo", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap redo {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("redo", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap copy {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("copy", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap paste {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("paste", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap cross {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cross", resourceCulture)));
            }
        }

        /// <summary>
        /// The lookup string must match the resource name exactly. Renaming a resource without
        /// changing the string here makes this property return null.
        /// </summary>
        internal static System.Drawing.Bitmap fill_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fill_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap overlay {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("overlay", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap grayscale_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("grayscale_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap invert_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("invert_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap blur2_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("blur2_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap oil_painting_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("oil_painting_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap edge_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("edge_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap emboss_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("emboss_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap no_filter_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("no_filter_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap brightness_contrast_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("brightness_contrast_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap pen_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("pen_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap rectangle_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rectangle_btn", resourceCulture)));
            }
        }

        internal static System.Drawing.Bitmap square_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("square_btn", resourceCulture)));
            }
        }

        /// <summary>
        /// To add a resource accessor, copy this pattern with the resource's exact name string and
        /// its stored type.
        /// </summary>
        internal static System.Drawing.Bitmap format_painter_btn {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("format_painter_btn", resourceCulture)));
            }
        }
    }
}
