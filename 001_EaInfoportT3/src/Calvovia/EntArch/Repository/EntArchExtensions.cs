/*
 * Defines the fixed kinds and the freely named kinds that the factories take for an element's
 * details, and turns a fixed kind into the text written to the repository. The text comes from
 * cutting the enum type's name off the front of the value's name. Each free kind is a record
 * struct around a string, its convertor wraps a name unchanged, and the factories write that Name
 * as it is.
 */
using System;

namespace Calvovia.EntArch.Repository.Entity._Extensions
{
    // The kinds a new detail gets. Each is written under its name without the kind's prefix
    // (VisibilityPrivate is "Private").
    public enum Visibility { VisibilityPrivate }
    public enum TestClass { TestClassBlackbox }
    public enum TestResult { TestResultPass }
    public enum RequirementStatus { RequirementStatusValid }
    public enum RequirementDifficulty { RequirementDifficultyEasy }
    public enum Priority { PriorityMedium }
    public enum RequirementStability { RequirementStabilityStable }
    public enum RequirementType { RequirementTypeFunctional }
    public enum ElementConstraintStatus { ElementConstraintStatusValid }

    // Kinds a user names freely: kept by their name.
    public readonly record struct TestType(string Name);
    public readonly record struct ScenarioType(string Name);
    public readonly record struct MetricType(string Name);
    public readonly record struct FileType(string Name);
    public readonly record struct EffortType(string Name);
    public readonly record struct ConstraintType(string Name);

    /// <summary>
    /// FromName does no checking, so a null or empty name is wrapped as given; two kinds with the
    /// same name compare equal because record structs compare by value.
    /// </summary>
    public static class TestTypeConvertor { public static TestType FromName(string name) => new(name); }
    public static class ScenarioTypeConvertor { public static ScenarioType FromName(string name) => new(name); }
    public static class MetricTypeConvertor { public static MetricType FromName(string name) => new(name); }
    public static class FileTypeConvertor { public static FileType FromName(string name) => new(name); }
    public static class EffortTypeConvertor { public static EffortType FromName(string name) => new(name); }
    public static class ConstraintTypeConvertor { public static ConstraintType FromName(string name) => new(name); }

    public static class EntArchEnumExtensions
    {
        /// <summary>The value's name without the name of its kind: PriorityMedium gives "Medium".</summary>
        public static string EaName(this Enum value)
        {
            var name = value.ToString();
            var prefix = value.GetType().Name;
            // The prefix is the enum type's own name compared ordinally, so case must match; a
            // value whose name does not start with it comes back whole, and one named exactly like
            // its type gives an empty string.
            return name.StartsWith(prefix, StringComparison.Ordinal) ? name[prefix.Length..] : name;
        }
    }
}
