/*
 * Declares a keyed entry contract holding a label, a value and a description.
 */
using System;



namespace BelriTra.Core.Interfaces
{
    public interface IKeyValue
    {
        Guid Id { get; set; }
        string Key { get; set; }
        string Label { get; set; }
        string Value { get; set; }
        string Description { get; set; }

    }
}
