/*
 * License store operations: list stores, install a license from a byte blob, delete by activation
 * key, and raise LicenseInstalled as a plain EventHandler.
 */
namespace Jalvavel.Agent.Storage
{
    using Jalvavel.Agent.Internal;

    using System;
    using System.Collections.Generic;

    public interface IStoreLicenses : IHideObjectMembers
    {
        IEnumerable<IStore> All();

        void Install(byte[] licenseBlob);

        void Delete(string activationKey);

        event EventHandler LicenseInstalled;
    }
}
