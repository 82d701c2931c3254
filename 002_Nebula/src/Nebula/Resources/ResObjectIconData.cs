/*
 * Holds an icon's id, resource path and IconType as settable properties.
 */
namespace Nebula.Resources {
    public class ResObjectIconData {
        public string Id {
            get;
            set;
        }
        public string Path {
            get;
            set;
        }
        public IconType Type {
            get;
            set;
        }
    }
}
