namespace ArtOfTest.Common.Licensing
{
    /// <summary>
    /// The editions of the product a licence unlocks; None while no licence is in force.
    /// </summary>
    public enum VariantSKU
    {
        None,
        StandardEdition,
    }

    /// <summary>
    /// The licensing side's root object: the edition of the licence in force, which decides what the edition-bound
    /// parts of the IDE show (the settings window's logging page is the Standard edition's). The licence check stays in
    /// force: no licence can be read here, so no edition is in force.
    /// </summary>
    public class Orchestrator
    {
        private static readonly Orchestrator current = new Orchestrator();

        public static Orchestrator Current
        {
            get { return current; }
        }

        public VariantSKU SKU { get; private set; }
    }
}
