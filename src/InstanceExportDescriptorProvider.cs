/*
 * Exports one fixed object under a given contract: when the contract matches, it yields a single
 * shared promise with no dependencies, whose activator returns the stored item on each activation.
 */
using System;
using System.Collections.Generic;
using System.Composition.Hosting.Core;

internal sealed class InstanceExportDescriptorProvider : ContractExportDescriptorProvider
{
	readonly object _item;

	public InstanceExportDescriptorProvider(object item, Type contractType, string contractName, IDictionary<string, object> metadata) :
		base(contractType, contractName, metadata)
	{
		_item = item;
	}

	public override IEnumerable<ExportDescriptorPromise> GetExportDescriptors(CompositionContract contract, DependencyAccessor descriptorAccessor)
	{
		if (MatchesContract(contract))
		{
			// The origin shown is the item's ToString text, or the contract name when the item is
			// null; true marks the export as shared.
			yield return new ExportDescriptorPromise(contract,
				_item != null ? _item.ToString() : contract.ContractName,
				true,
				NoDependencies,
				CreateDescriptor);
		}
	}


	private ExportDescriptor CreateDescriptor(IEnumerable<CompositionDependency> deps)
	{
		return ExportDescriptor.Create(new CompositeActivator(CreateInstance), Metadata);
	}

	object CreateInstance(LifetimeContext ctxt, CompositionOperation op)
	{
		return _item;
	}
}
