/*
 * A read-only view model that exposes the ID, Name and Description of an SFeature for binding.
 * Each getter reads the wrapped feature on every access, and the feature is only assigned in the
 * constructor, so no change notification is raised.
 */
using BrineLia;
using torlelio.interop;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewModel {
    public class FeatureVM : Notify {
        public int ID {
            get {
                return _feature.ID;
            }
        }
        public string Name {
            get {
                return _feature.Name;
            }
        }
        public string Description {
            get {
                return _feature.Description;
            }
        }

        SFeature _feature;

        // ------------- // ------------- // ------------- // ------------- // ------------- // 
        public FeatureVM( SFeature feature ) {
            _feature    = feature;
        }
    }
}
