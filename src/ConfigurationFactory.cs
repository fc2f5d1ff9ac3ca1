/*
 * Creates a fresh ConfigurationStore, lets a configure action fill it, and returns it as read-only
 * IConfigurationData. The store holds a set of store type ids and a name-to-value map of core
 * parameters, and refuses duplicates of either.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

static class ConfigurationFactory
    {
    //
    // Creates the configuration data collected by the configure action.
    //
    public static IConfigurationData CreateConfiguration(Action<ConfigurationStore> configure)
        {
        var cfg = new ConfigurationStore();

        // If configure throws, the exception propagates and the partly filled store is not
        // returned.
        configure(cfg);

        return cfg;
        }

    // Collects the store type ids and core parameters of a configuration
    public class ConfigurationStore : IConfigurationData
        {
        ReadOnlyCollection<Guid> IConfigurationData.StoreTypeIds
            {
            // Each read builds a new read-only list, so later additions do not appear in earlier
            // snapshots; HashSet enumeration order is not specified.
            get { return storeTypeIds.ToList().AsReadOnly(); }
            }

        ReadOnlyCollection<Tuple<string, object>> IConfigurationData.CoreParameters
            {
            get { return parameters.Select(entry => Tuple.Create(entry.Key, entry.Value)).ToList().AsReadOnly(); }
            }

        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly HashSet<Guid> storeTypeIds = new HashSet<Guid>();

        public void AddStoreTypeId(Guid storeTypeId)
            {
            if (!storeTypeIds.Add(storeTypeId))
                {
                throw new System.InvalidOperationException("An id should not be added to a Configuration more than once. Duplicate id: " + storeTypeId);
                }
            }

        public void AddCoreParameter(string name, object value)
            {
            // Checked first because ArgumentNullException derives from ArgumentException, so a
            // null name reaching Add would be caught below and reported as a duplicate key.
            if (name == null)
                {
                throw new ArgumentNullException(nameof(name));
                }

            try
                {
                parameters.Add(name, value);
                }
            catch (ArgumentException)
                {
                throw new System.InvalidOperationException("A parameter should not be added to a Configuration more than once. Key: " + name);
                }
            }
        }
    }
