/*
 * Holds a branch number, its step list, a description with an optional custom description, a
 * display order and a visibility flag, all exposed through data contract properties.
 */
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System;
using System.Runtime.Serialization;

namespace ArtOfTest.Common.Design.ProjectModel
{
    /// <summary>
    /// The data contract serializer writes the DataMember properties rather than the private
    /// fields. It does not run the constructor when reading, so members missing from the input keep
    /// their default values.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    public class LogicalBranchData
    {
        private AutomationStepList _stepList;
        private string _description;
        private string _customDescription;
        /// <summary>
        /// Stored as given; nothing here checks it against Order or any range.
        /// </summary>
        private int _branch;
        private int _order;
        private bool _visible;

        /// <summary>
        /// CustomDescription is not set here and stays null until assigned.
        /// </summary>
        public LogicalBranchData(int branch, AutomationStepList stepList, string description, int order, bool visible)
        {
            _branch = branch;
            _stepList = stepList;
            _description = description;
            _order = order;
            _visible = visible;
        }

        [DataMember(Name = "StepList")]
        public AutomationStepList StepList
        {
            get { return _stepList; }
            set { _stepList = value; }
        }

        [DataMember(Name = "Description")]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        [DataMember(Name = "CustomDescription")]
        public string CustomDescription
        {
            get { return _customDescription; }
            set { _customDescription = value; }
        }

        [DataMember(Name = "Order")]
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        [DataMember(Name = "Branch")]
        public int Branch
        {
            get { return _branch; }
            set { _branch = value; }
        }

        [DataMember(Name = "Visible")]
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }
    }
}
