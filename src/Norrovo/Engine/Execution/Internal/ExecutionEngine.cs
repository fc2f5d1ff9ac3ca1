/*
 * Declares execution engine contracts: generic type and method arguments with a settable execution
 * stack, extraction of an instance and arguments from method data, and stack operations keyed by
 * method Guid. It also defines a flags enum of code rule kinds.
 */
using System;
using System.Runtime.InteropServices;

namespace Norrovo.Engine.Execution.Internal
    {
    [ComVisible(false)]
    public interface IExecutionEngineGenericArguments
        {
        Type[] GenericTypeArgs
            {
            get;
            }

        Type[] GenericMethodArgs
            {
            get;
            }

        IExecutionStack Stack
            {
            get;
            set;
            }
        }

    [ComVisible(false)]
    public interface IExecutionEngineParams
        {
        void ExtractParameters(object methodData, out object objectInstance, out object[] arguments);
        }

    [ComVisible(false)]
    public interface IExecutionStack
        {
        void Push(Guid methodId);

        void Enter(Guid methodId);

        bool Exit(Guid methodId);

        bool Pop(Guid methodId);
        }
    }

namespace Norrovo.Engine.Internal
    {
    [Flags]
    public enum CodeRuleType
        {
        /// <summary>
        /// As a flags enum, Include (1) and Exclude (2) can combine to 3.
        /// </summary>
        Include = 1,
        Exclude = 2,
        }
    }
