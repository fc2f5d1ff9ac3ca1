/*
 * Redeclares GetType with EditorBrowsable Never, so the member is hidden from editor completion on
 * every fluent interface that inherits this one.
 */
namespace Jalvavel.Agent.Internal
{
    using System;
    using System.ComponentModel;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IHideObjectMembers
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        Type GetType();
    }
}
