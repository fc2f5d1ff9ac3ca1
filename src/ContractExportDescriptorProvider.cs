/*
 * Matches composition contracts against a fixed type, name and metadata set, for subclasses that
 * supply exports of one contract. The constructor stores these, and MatchesContract compares an
 * incoming contract to them, including any metadata constraints.
 */
using System;
using System.Collections.Generic;
using System.Composition.Hosting.Core;
using System.Linq;

abstract class ContractExportDescriptorProvider : ExportDescriptorProvider
{
	readonly Type _contractType;
	readonly string _contractName;
	readonly IDictionary<string, object> _metadata;

	protected ContractExportDescriptorProvider(Type contractType, string contractName, IDictionary<string, object> metadata)
	{
		if (contractType == null)
			throw new ArgumentNullException("contractType");

		_contractType = contractType;
		_contractName = contractName;
		// A null metadata argument becomes an empty dictionary, so lookups in MatchesContract
		// never hit null.
		_metadata = metadata ?? new Dictionary<String, Object>();
	}

	protected bool MatchesContract(CompositionContract contract)
	{
		if (contract.ContractType != _contractType || contract.ContractName != _contractName)
			return false;

		if (contract.MetadataConstraints != null)
		{
			// Keeps only the constraint keys this provider has, taking the provider's values;
			// rebuilding the contract and comparing it with the original fails if any key is
			// missing or any value differs, e.g. constraint {A=1} against metadata {A=2} yields
			// {A=2}, which is not equal.
			var filteredImportMetadata = contract.MetadataConstraints.Where(p => _metadata.ContainsKey(p.Key)).ToDictionary(p => p.Key, p => _metadata[p.Key]);

			var filteredImportContract = new CompositionContract(contract.ContractType, contract.ContractName,
				filteredImportMetadata.Count == 0 ? null : filteredImportMetadata);

			if (!contract.Equals(filteredImportContract))
				return false;
		}

		return true;
	}

	protected IDictionary<string, object> Metadata { get { return _metadata; } }
}
