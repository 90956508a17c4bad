// Stand-in for the host program's variable registry (CalroVex.CommonComponents.Variables): the
// variable ids the plug-in names and a registry that gives each a name and a unit.
using System;
using System.Collections.Generic;

namespace CalroVex.CommonComponents.Variables
{
    public static class VariableConstants
    {
        public static readonly Guid ExperimentTimeSeconds = new Guid("5e1f0c01-0000-4000-8000-000000000001");
        public static readonly Guid Temperature = new Guid("5e1f0c01-0000-4000-8000-000000000002");
        public static readonly Guid HeatFlow = new Guid("5e1f0c01-0000-4000-8000-000000000003");
    }

    public class Variable
    {
        /// <summary>The relationship of the variables derived from a heat flow (normalized and the like).</summary>
        public const string HeatFlowRelationship = "HeatFlow";

        private readonly Dictionary<string, List<Guid>> related = new Dictionary<string, List<Guid>>();

        public Variable(Guid id, string name, string unit)
        {
            Id = id;
            Name = name;
            Unit = unit;
        }

        public Guid Id { get; }
        public string Name { get; }
        public string Unit { get; }

        /// <summary>Records that another variable stands to this one in the relationship.</summary>
        public void AddRelatedVariable(string relationship, Guid id)
        {
            List<Guid> ids;
            if (!related.TryGetValue(relationship, out ids))
            {
                related[relationship] = ids = new List<Guid>();
            }
            ids.Add(id);
        }

        /// <summary>The variables that stand to this one in the relationship.</summary>
        public List<Guid> GetRelatedVariables(string relationship)
        {
            List<Guid> ids;
            return related.TryGetValue(relationship, out ids) ? new List<Guid>(ids) : new List<Guid>();
        }
    }

    public class VariablesManager
    {
        private readonly Dictionary<Guid, Variable> variables = new Dictionary<Guid, Variable>();

        public static VariablesManager Instance { get; } = new VariablesManager();

        private VariablesManager()
        {
            Register(new Variable(VariableConstants.ExperimentTimeSeconds, "Time", "s"));
            Register(new Variable(VariableConstants.Temperature, "Temperature", "°C"));
            Register(new Variable(VariableConstants.HeatFlow, "Heat Flow", "W"));
        }

        public void Register(Variable variable)
        {
            variables[variable.Id] = variable;
        }

        public Variable FindVariable(Guid id)
        {
            Variable v;
            return variables.TryGetValue(id, out v) ? v : null;
        }

        /// <summary>The variable whose name is the given one, ignoring case, or null.</summary>
        public Variable FindVariableByName(string name)
        {
            foreach (Variable v in variables.Values)
            {
                if (string.Equals(v.Name, name.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return v;
                }
            }
            return null;
        }
    }
}
