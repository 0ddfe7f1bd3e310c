namespace ArtOfTest.WebAii.Design.Execution.ApiTestingExecution
{
    /// <summary>
    /// Represents a api variable storage. Extensions should use this interface to get/set variables
    /// </summary>
    public interface IVariableStore
    {
        /// <summary>
        /// Returns the value of the variable with the name
        /// </summary>
        /// <param name="name">Variable name. Include the '$' at the begining and '}' at the end</param>
        /// <returns></returns>
        string ResolveVariables(string name);

        /// <summary>
        /// Allow to set a variables value
        /// </summary>
        /// <param name="variableName">Variable name. Don't include the '$' and '}'</param>
        /// <param name="variableValue">The value to set on the variable</param>
        void SetValue(string variableName, string variableValue);
    }
}
