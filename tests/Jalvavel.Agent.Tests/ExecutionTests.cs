/*
 * Checks how protected calls are dispatched and how the agent header is read. Counter's public
 * methods box their arguments in an array and pass them, together with a method id and AssemblyId,
 * to ExecutionServices.ExecuteMethod, then cast the object result back. Each id with its hyphens
 * removed matches the private method's name after the underscore. A [Protect] method runs its
 * body, while the [Feature] method is refused because no licence is held.
 */
using System;
using System.Linq;
using System.Text;
using Jalvavel.Agent.Execution;
using Norrovo.Engine.Execution.Internal;
using Norrovo.ProtectionAttributes;
using Xunit;

namespace Jalvavel.Agent.Tests
{
    public class ExecutionTests : AgentTest
    {
        // The header resource "_" + AssemblyId (header.bin): permutation "stub", "Product", "1.0".
        const string AssemblyId = "fd036f013f774554887e14efd738085c";

        /// <summary>
        /// Protected methods as the protection tool leaves them.
        /// </summary>
        class Counter
        {
            readonly int start;

            public Counter(int start)
            {
                this.start = start;
            }

            public int Add(int value)
            {
                return (int)ExecutionServices.ExecuteMethod(this, "4733685c-4071-453a-92e3-086332da304d", AssemblyId, new object[] { value }, null, null);
            }

            [Protect]
            int _4733685c4071453a92e3086332da304d(int value)
            {
                return start + value;
            }

            public int Divide(int by)
            {
                return (int)ExecutionServices.ExecuteMethod(this, "4b960ea8-7a51-4c0d-a443-128bc306f10b", AssemblyId, new object[] { by }, null, null);
            }

            [Protect]
            int _4b960ea87a514c0da443128bc306f10b(int by)
            {
                return start / by;
            }

            public string Report()
            {
                return (string)ExecutionServices.ExecuteMethod(this, "926911ce-8d21-4c23-9482-78dc6abfc16d", AssemblyId, new object[0], null, null);
            }

            [Feature("Reports")]
            string _926911ce8d214c23948278dc6abfc16d()
            {
                return "report";
            }
        }

        [Fact]
        public void AProtectMethodRunsItsBody()
        {
            Assert.Equal(15, new Counter(10).Add(5));
            // An exception thrown by the body reaches the caller as itself and is not wrapped.
            Assert.Throws<DivideByZeroException>(() => new Counter(1).Divide(0));
        }

        [Fact]
        public void AFeatureMethodIsNotLicensed()
        {
            var error = Assert.Throws<NotLicensedException>(() => new Counter(0).Report());
            Assert.Contains("'Reports'", error.Message);
            Assert.Contains("Stub Vendor/Product/1.0", error.Message);
        }

        [Fact]
        public void AnAssemblyIdWithNoHeaderIsRefused()
        {
            // The error names the resource it looked up, which is the assembly id with an
            // underscore in front.
            var error = Assert.Throws<InvalidOperationException>(() => ExecutionServices.ExecuteMethod(null, Guid.NewGuid().ToString(), "missing", new object[0], null, null));
            Assert.Contains("_missing", error.Message);
        }

        /// <summary>
        /// Builds a header in the form the parser reads. Each field is written as its UTF-8 byte
        /// count in one byte, followed by its bytes, so "1.0" becomes 3 and then three bytes. A
        /// field must stay under 256 bytes for its count to fit.
        /// </summary>
        static byte[] Header(params string[] fields)
        {
            return fields.SelectMany(field => new[] { (byte)Encoding.UTF8.GetByteCount(field) }.Concat(Encoding.UTF8.GetBytes(field))).ToArray();
        }

        [Fact]
        public void AHeaderHoldsFiveFieldsInOrder()
        {
            AgentHeader header = AgentHeader.Parse(Header("stub", "Product", "1.0", "False", "12"));

            Assert.Equal("stub", header.PermutationId);
            Assert.Equal("Product", header.ProductName);
            Assert.Equal("1.0", header.ProductVersion);
            Assert.False(header.IncludeEmbeddedLicense);
            Assert.Equal(12, header.PermutationRevision);
            // A negative revision is rejected even when the other fields are valid.
            Assert.Throws<FormatException>(() => AgentHeader.Parse(Header("stub", "Product", "1.0", "True", "-1")));
        }
    }
}
