/*
 * Holds one settable object per named configuration value and publishes each through a
 * System.Composition Export whose contract name is exactly the property name. Values arrive
 * through the static PopulatedCoreParameters sequence of name and value pairs. Each constructor
 * call walks that sequence and assigns every pair, by reflection, to the public instance property
 * with the same name. The sequence is static and shared, so it has to be set before any instance
 * is built, and every instance built from it starts with the same values. All properties are typed
 * object, so any value, null included, is taken without conversion.
 */
using Jalvavel.Agent.Internal;
using System;
using System.Collections.Generic;
using System.Composition;
using System.Reflection;
namespace Jalvavel.Agent.Configuration.Internal
{
    public class CoreParameters
    {
        /// <summary>
        /// Static, so one assignment serves every later instance; it is read only in the
        /// constructor, so replacing it afterwards leaves instances already built unchanged.
        /// </summary>
        private static IEnumerable<Tuple<string, object>> _populatedCoreParameters;
        /// <summary>
        /// Backing fields are typed object, matching the properties, so the reflective SetValue
        /// never needs a conversion; each keeps whatever value a pair supplied, or null when no
        /// pair named its property.
        /// </summary>
        private object _ab;
        private object _gsi;
        private object _cfg;
        private object _at;
        private object _rp;
        private object _up;
        private object _sp;
        private object _be;
        private object _ad;
        private object _localLicenseStoreRootPath;
        private object _localFileStoreDirectoryInitializationAction;
        private object _localFileStoreCBAccess;
        private object _hardwareSetFileAccess;
        private object _srp;
        private object _dia;
        private object _gcv;
        private object _userStoreRootPath;
        private object _userFileStoreDirectoryInitializationAction;
        private object _userFileStoreCBAccess;
        private object _disableEmbeddedLicenses;
        private object _disableOldLicenseRemovalOnUpgrade;
        private object _nu;
        private object _dc;
        private object _gu;
        private object _dd;
        private object _ch;
        public static IEnumerable<Tuple<string, object>> PopulatedCoreParameters
        {
            get
            {
                return _populatedCoreParameters;
            }
            set
            {
                _populatedCoreParameters = value;
            }
        }
        /// <summary>
        /// Each contract name matches its property name exactly, so a pair named 'ab' both sets
        /// this property in the constructor and identifies the value this export publishes.
        /// </summary>
        [Export("ab", typeof(object))]
        public object ab
        {
            get
            {
                return _ab;
            }
            set
            {
                _ab = value;
            }
        }
        [Export("gsi", typeof(object))]
        public object gsi
        {
            get
            {
                return _gsi;
            }
            set
            {
                _gsi = value;
            }
        }
        [Export("cfg", typeof(object))]
        public object cfg
        {
            get
            {
                return _cfg;
            }
            set
            {
                _cfg = value;
            }
        }
        /// <summary>
        /// The names 'at', 'rp', 'up', 'sp', 'be' and 'ad' are the same keys the activation phases
        /// pass to AddCoreParameter; a pair ('rp', d) in PopulatedCoreParameters sets rp to d,
        /// which the 'rp' export then publishes.
        /// </summary>
        [Export("at", typeof(object))]
        public object at
        {
            get
            {
                return _at;
            }
            set
            {
                _at = value;
            }
        }
        [Export("rp", typeof(object))]
        public object rp
        {
            get
            {
                return _rp;
            }
            set
            {
                _rp = value;
            }
        }
        [Export("up", typeof(object))]
        public object up
        {
            get
            {
                return _up;
            }
            set
            {
                _up = value;
            }
        }
        [Export("sp", typeof(object))]
        public object sp
        {
            get
            {
                return _sp;
            }
            set
            {
                _sp = value;
            }
        }
        [Export("be", typeof(object))]
        public object be
        {
            get
            {
                return _be;
            }
            set
            {
                _be = value;
            }
        }
        [Export("ad", typeof(object))]
        public object ad
        {
            get
            {
                return _ad;
            }
            set
            {
                _ad = value;
            }
        }
        [Export("localLicenseStoreRootPath", typeof(object))]
        public object localLicenseStoreRootPath
        {
            get
            {
                return _localLicenseStoreRootPath;
            }
            set
            {
                _localLicenseStoreRootPath = value;
            }
        }
        [Export("localFileStoreDirectoryInitializationAction", typeof(object))]
        public object localFileStoreDirectoryInitializationAction
        {
            get
            {
                return _localFileStoreDirectoryInitializationAction;
            }
            set
            {
                _localFileStoreDirectoryInitializationAction = value;
            }
        }
        [Export("localFileStoreCBAccess", typeof(object))]
        public object localFileStoreCBAccess
        {
            get
            {
                return _localFileStoreCBAccess;
            }
            set
            {
                _localFileStoreCBAccess = value;
            }
        }
        [Export("hardwareSetFileAccess", typeof(object))]
        public object hardwareSetFileAccess
        {
            get
            {
                return _hardwareSetFileAccess;
            }
            set
            {
                _hardwareSetFileAccess = value;
            }
        }
        [Export("srp", typeof(object))]
        public object srp
        {
            get
            {
                return _srp;
            }
            set
            {
                _srp = value;
            }
        }
        [Export("dia", typeof(object))]
        public object dia
        {
            get
            {
                return _dia;
            }
            set
            {
                _dia = value;
            }
        }
        [Export("gcv", typeof(object))]
        public object gcv
        {
            get
            {
                return _gcv;
            }
            set
            {
                _gcv = value;
            }
        }
        [Export("userStoreRootPath", typeof(object))]
        public object userStoreRootPath
        {
            get
            {
                return _userStoreRootPath;
            }
            set
            {
                _userStoreRootPath = value;
            }
        }
        [Export("userFileStoreDirectoryInitializationAction", typeof(object))]
        public object userFileStoreDirectoryInitializationAction
        {
            get
            {
                return _userFileStoreDirectoryInitializationAction;
            }
            set
            {
                _userFileStoreDirectoryInitializationAction = value;
            }
        }
        [Export("userFileStoreCBAccess", typeof(object))]
        public object userFileStoreCBAccess
        {
            get
            {
                return _userFileStoreCBAccess;
            }
            set
            {
                _userFileStoreCBAccess = value;
            }
        }
        /// <summary>
        /// The only property whose name begins with a capital letter. GetProperty matches names
        /// case-sensitively, so the pair name must be 'DisableEmbeddedLicenses' exactly;
        /// 'disableEmbeddedLicenses' would not find this property.
        /// </summary>
        [Export("DisableEmbeddedLicenses", typeof(object))]
        public object DisableEmbeddedLicenses
        {
            get
            {
                return _disableEmbeddedLicenses;
            }
            set
            {
                _disableEmbeddedLicenses = value;
            }
        }
        /// <summary>
        /// Starts in lower case, unlike DisableEmbeddedLicenses above, so each pair name has to
        /// follow the casing of the property it targets.
        /// </summary>
        [Export("disableOldLicenseRemovalOnUpgrade", typeof(object))]
        public object disableOldLicenseRemovalOnUpgrade
        {
            get
            {
                return _disableOldLicenseRemovalOnUpgrade;
            }
            set
            {
                _disableOldLicenseRemovalOnUpgrade = value;
            }
        }
        [Export("nu", typeof(object))]
        public object nu
        {
            get
            {
                return _nu;
            }
            set
            {
                _nu = value;
            }
        }
        [Export("dc", typeof(object))]
        public object dc
        {
            get
            {
                return _dc;
            }
            set
            {
                _dc = value;
            }
        }
        [Export("gu", typeof(object))]
        public object gu
        {
            get
            {
                return _gu;
            }
            set
            {
                _gu = value;
            }
        }
        [Export("dd", typeof(object))]
        public object dd
        {
            get
            {
                return _dd;
            }
            set
            {
                _dd = value;
            }
        }
        [Export("ch", typeof(object))]
        public object ch
        {
            get
            {
                return _ch;
            }
            set
            {
                _ch = value;
            }
        }
        /// <summary>
        /// Applies the pairs in sequence order, so with duplicate names the later pair wins: ('at',
        /// a) followed by ('at', b) leaves at equal to b. PopulatedCoreParameters must be non-null
        /// before construction, since a foreach over null throws NullReferenceException.
        /// </summary>
        public CoreParameters()
        {
            foreach (var populatedCoreParameter in PopulatedCoreParameters)
            {
                SetParameter(populatedCoreParameter.Item1, populatedCoreParameter.Item2);
            }
        }
        private void SetParameter(string name, object value)
        {
            // Finds a public instance property by exact name. For ('gcv', x), p is the gcv
            // property and SetValue stores x in _gcv through its setter. An unknown name makes
            // GetProperty return null, and SetValue on null then throws NullReferenceException, so
            // every pair name must be one of the properties above.
            var p = typeof(CoreParameters).GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
            p.SetValue(this, value);
        }
    }
}
