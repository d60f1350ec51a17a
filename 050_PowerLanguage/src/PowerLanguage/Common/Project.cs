using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;

namespace PowerLanguage.Common
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace = "http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType = true)]
    [XmlRoot(Namespace = "http://schemas.microsoft.com/developer/msbuild/2003", IsNullable = false)]
    public class Project : IEquatable<Project>
    {
        private ProjectPropertyGroup[] propertyGroupField;
        private ProjectItemGroup[] itemGroupField;
        private ProjectImport[] importField;
        private string toolsVersionField;
        private string defaultTargetsField;

        public bool Equals(Project other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            return ArraysEqual(propertyGroupField, other.propertyGroupField, EqualityComparer<ProjectPropertyGroup>.Default) && 
                ArraysEqual(itemGroupField, other.itemGroupField, EqualityComparer<ProjectItemGroup>.Default) && 
                ArraysEqual(importField, other.importField, ProjectImport.ProjectFieldComparer) && 
                string.Equals(toolsVersionField, other.toolsVersionField) && 
                string.Equals(defaultTargetsField, other.defaultTargetsField);
        }

        internal static bool ArraysEqual<T>(T[] left, T[] right, IEqualityComparer<T> comparer)
        {
            if (ReferenceEquals(left, right)) return true;
            return left != null && right != null && left.SequenceEqual(right, comparer);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((Project) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = (propertyGroupField != null ? propertyGroupField.Length : 0);
                result = (result*397) ^ (itemGroupField != null ? itemGroupField.Length : 0);
                result = (result*397) ^ (importField != null ? importField.Length : 0);
                result = (result*397) ^ (toolsVersionField != null ? toolsVersionField.GetHashCode() : 0);
                result = (result*397) ^ (defaultTargetsField != null ? defaultTargetsField.GetHashCode() : 0);
                return result;
            }
        }

        public static bool operator ==(Project left, Project right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Project left, Project right)
        {
            return !Equals(left, right);
        }

        [XmlElement("PropertyGroup")]
        public ProjectPropertyGroup[] PropertyGroup
        {
            get
            {
                return propertyGroupField;
            }
            set
            {
                propertyGroupField = value;
            }
        }
        
        [XmlElement("ItemGroup")]
        public ProjectItemGroup[] ItemGroup
        {
            get
            {
                return itemGroupField;
            }
            set
            {
                itemGroupField = value;
            }
        }
        
        [XmlElement("Import")]
        public ProjectImport[] Import
        {
            get
            {
                return importField;
            }
            set
            {
                importField = value;
            }
        }

        [XmlAttribute]
        public string ToolsVersion
        {
            get
            {
                return toolsVersionField;
            }
            set
            {
                toolsVersionField = value;
            }
        }

        [XmlAttribute]
        public string DefaultTargets
        {
            get
            {
                return defaultTargetsField;
            }
            set
            {
                defaultTargetsField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace="http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType=true)]
    public class ProjectImport
    {

        private string projectField;

        private static readonly IEqualityComparer<ProjectImport> ProjectFieldComparerInstance =
            new ProjectImportComparer();

        public static IEqualityComparer<ProjectImport> ProjectFieldComparer
        {
            get { return ProjectFieldComparerInstance; }
        }

        private sealed class ProjectImportComparer : IEqualityComparer<ProjectImport>
        {
            public bool Equals(ProjectImport x, ProjectImport y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                return string.Equals(x.projectField, y.projectField);
            }

            public int GetHashCode(ProjectImport obj)
            {
                return (obj.projectField != null ? obj.projectField.GetHashCode() : 0);
            }
        }

        [XmlAttribute]
        public string Project
        {
            get
            {
                return projectField;
            }
            set
            {
                projectField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace="http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType=true)]
    public class ProjectItemGroupInclude
    {

        private string includeField;

        private static readonly IEqualityComparer<ProjectItemGroupInclude> IncludeFieldComparerInstance =
            new ProjectItemGroupIncludeComparer();

        public static IEqualityComparer<ProjectItemGroupInclude> IncludeFieldComparer
        {
            get { return IncludeFieldComparerInstance; }
        }

        private sealed class ProjectItemGroupIncludeComparer : IEqualityComparer<ProjectItemGroupInclude>
        {
            public bool Equals(ProjectItemGroupInclude x, ProjectItemGroupInclude y)
            {
                if (ReferenceEquals(x, y)) return true;
                if (ReferenceEquals(x, null)) return false;
                if (ReferenceEquals(y, null)) return false;
                if (x.GetType() != y.GetType()) return false;
                return string.Equals(x.includeField, y.includeField);
            }

            public int GetHashCode(ProjectItemGroupInclude obj)
            {
                return (obj.includeField != null ? obj.includeField.GetHashCode() : 0);
            }
        }


        [XmlAttribute]
        public string Include
        {
            get
            {
                return includeField;
            }
            set
            {
                includeField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace="http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType=true)]
    public class ProjectItemGroupReference : IEquatable<ProjectItemGroupReference>
    {

        private string requiredTargetFrameworkField;
        private string includeField;

        public bool Equals(ProjectItemGroupReference other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            return string.Equals(requiredTargetFrameworkField, 
                other.requiredTargetFrameworkField) && string.Equals(includeField, other.includeField);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProjectItemGroupReference) obj);
        }

        public override int GetHashCode()

        {
            unchecked
            {
                return ((requiredTargetFrameworkField != null ? 
                    requiredTargetFrameworkField.GetHashCode() : 0) * 397) ^ (includeField != null ? includeField.GetHashCode() : 0);
            }
        }

        public static bool operator ==(ProjectItemGroupReference left, ProjectItemGroupReference right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ProjectItemGroupReference left, ProjectItemGroupReference right)
        {
            return !Equals(left, right);
        }

        public string RequiredTargetFramework
        {
            get
            {
                return requiredTargetFrameworkField;
            }
            set
            {
                requiredTargetFrameworkField = value;
            }
        }

        [XmlAttribute]
        public string Include
        {
            get
            {
                return includeField;
            }
            set
            {
                includeField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace="http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType=true)]
    public class ProjectItemGroup : IEquatable<ProjectItemGroup>
    {

        private ProjectItemGroupInclude[] compileField;
        private ProjectItemGroupInclude[] embdedField;

        private ProjectItemGroupReference[] referenceField;

        public bool Equals(ProjectItemGroup other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Project.ArraysEqual(compileField, other.compileField, ProjectItemGroupInclude.IncludeFieldComparer)
                && Project.ArraysEqual(embdedField, other.embdedField, ProjectItemGroupInclude.IncludeFieldComparer)
                && Project.ArraysEqual(referenceField, other.referenceField, EqualityComparer<ProjectItemGroupReference>.Default);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProjectItemGroup) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return ((compileField != null ? compileField.Length : 0)*397) ^ 
                    (referenceField != null ? referenceField.Length : 0);
            }
        }

        public static bool operator ==(ProjectItemGroup left, ProjectItemGroup right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ProjectItemGroup left, ProjectItemGroup right)
        {
            return !Equals(left, right);
        }

        [XmlElement("Compile")]
        public ProjectItemGroupInclude[] Compile
        {
            get
            {
                return compileField;
            }
            set
            {
                compileField = value;
            }
        }

        [XmlElement("EmbeddedResource")]
        public ProjectItemGroupInclude[] EmbeddedResource
        {
            get
            {
                return embdedField;
            }
            set
            {
                embdedField = value;
            }
        }

        [XmlElement("Reference")]
        public ProjectItemGroupReference[] Reference
        {
            get
            {
                return referenceField;
            }
            set
            {
                referenceField = value;
            }
        }
    }

    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [XmlType(Namespace="http://schemas.microsoft.com/developer/msbuild/2003", AnonymousType=true)]
    public class ProjectPropertyGroup : IEquatable<ProjectPropertyGroup>
    {

        private string debugSymbolsField;

        private string debugTypeField;

        private string optimizeField;

        private string outputPathField;

        private string defineConstantsField;

        private string errorReportField;

        private string warningLevelField;

        private string productVersionField;

        private string schemaVersionField;

        private string projectGuidField;

        private string outputTypeField;

        private string rootNamespaceField;

        private string assemblyNameField;

        private string targetFrameworkVersionField;

        private string fileAlignmentField;

        private ProjectPropertyGroupConfiguration[] configurationField;

        private ProjectPropertyGroupPlatform[] platformField;

        private string conditionField;

        public bool Equals(ProjectPropertyGroup other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return string.Equals(conditionField, other.conditionField) 
                && Project.ArraysEqual(platformField, other.platformField, EqualityComparer<ProjectPropertyGroupPlatform>.Default) 
                && Project.ArraysEqual(configurationField, other.configurationField, EqualityComparer<ProjectPropertyGroupConfiguration>.Default) 
                && string.Equals(fileAlignmentField, other.fileAlignmentField) 
                && string.Equals(targetFrameworkVersionField, other.targetFrameworkVersionField) 
                && string.Equals(assemblyNameField, other.assemblyNameField) 
                && string.Equals(rootNamespaceField, other.rootNamespaceField) 
                && string.Equals(outputTypeField, other.outputTypeField) 
                && string.Equals(projectGuidField, other.projectGuidField) 
                && string.Equals(schemaVersionField, other.schemaVersionField) 
                && string.Equals(productVersionField, other.productVersionField) 
                && string.Equals(warningLevelField, other.warningLevelField) 
                && string.Equals(errorReportField, other.errorReportField) 
                && string.Equals(defineConstantsField, other.defineConstantsField) 
                && string.Equals(outputPathField, other.outputPathField) 
                && string.Equals(optimizeField, other.optimizeField) 
                && string.Equals(debugTypeField, other.debugTypeField) 
                && string.Equals(debugSymbolsField, other.debugSymbolsField);
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProjectPropertyGroup) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int result = (conditionField != null ? conditionField.GetHashCode() : 0);
                result = (result*397) ^ (platformField != null ? platformField.Length : 0);
                result = (result*397) ^ (configurationField != null ? configurationField.Length : 0);
                result = (result*397) ^ (fileAlignmentField != null ? fileAlignmentField.GetHashCode() : 0);
                result = (result*397) ^ (targetFrameworkVersionField != null ? targetFrameworkVersionField.GetHashCode() : 0);
                result = (result*397) ^ (assemblyNameField != null ? assemblyNameField.GetHashCode() : 0);
                result = (result*397) ^ (rootNamespaceField != null ? rootNamespaceField.GetHashCode() : 0);
                result = (result*397) ^ (outputTypeField != null ? outputTypeField.GetHashCode() : 0);
                result = (result*397) ^ (projectGuidField != null ? projectGuidField.GetHashCode() : 0);
                result = (result*397) ^ (schemaVersionField != null ? schemaVersionField.GetHashCode() : 0);
                result = (result*397) ^ (productVersionField != null ? productVersionField.GetHashCode() : 0);
                result = (result*397) ^ (warningLevelField != null ? warningLevelField.GetHashCode() : 0);
                result = (result*397) ^ (errorReportField != null ? errorReportField.GetHashCode() : 0);
                result = (result*397) ^ (defineConstantsField != null ? defineConstantsField.GetHashCode() : 0);
                result = (result*397) ^ (outputPathField != null ? outputPathField.GetHashCode() : 0);
                result = (result*397) ^ (optimizeField != null ? optimizeField.GetHashCode() : 0);
                result = (result*397) ^ (debugTypeField != null ? debugTypeField.GetHashCode() : 0);
                result = (result*397) ^ (debugSymbolsField != null ? debugSymbolsField.GetHashCode() : 0);
                return result;
            }
        }

        public static bool operator ==(ProjectPropertyGroup left, ProjectPropertyGroup right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ProjectPropertyGroup left, ProjectPropertyGroup right)
        {
            return !Equals(left, right);
        }

        public string DebugSymbols
        {
            get
            {
                return debugSymbolsField;
            }
            set
            {
                debugSymbolsField = value;
            }
        }

        public string DebugType
        {
            get
            {
                return debugTypeField;
            }
            set
            {
                debugTypeField = value;
            }
        }

        public string Optimize
        {
            get
            {
                return optimizeField;
            }
            set
            {
                optimizeField = value;
            }
        }

        public string OutputPath
        {
            get
            {
                return outputPathField;
            }
            set
            {
                outputPathField = value;
            }
        }

        public string DefineConstants
        {
            get
            {
                return defineConstantsField;
            }
            set
            {
                defineConstantsField = value;
            }
        }

        public string ErrorReport
        {
            get
            {
                return errorReportField;
            }
            set
            {
                errorReportField = value;
            }
        }

        public string WarningLevel
        {
            get
            {
                return warningLevelField;
            }
            set
            {
                warningLevelField = value;
            }
        }

        public string ProductVersion
        {
            get
            {
                return productVersionField;
            }
            set
            {
                productVersionField = value;
            }
        }

        public string SchemaVersion
        {
            get
            {
                return schemaVersionField;
            }
            set
            {
                schemaVersionField = value;
            }
        }

        public string ProjectGuid
        {
            get
            {
                return projectGuidField;
            }
            set
            {
                projectGuidField = value;
            }
        }

        public string OutputType
        {
            get
            {
                return outputTypeField;
            }
            set
            {
                outputTypeField = value;
            }
        }

        public string RootNamespace
        {
            get
            {
                return rootNamespaceField;
            }
            set
            {
                rootNamespaceField = value;
            }
        }

        public string AssemblyName
        {
            get
            {
                return assemblyNameField;
            }
            set
            {
                assemblyNameField = value;
            }
        }

        public string TargetFrameworkVersion
        {
            get
            {
                return targetFrameworkVersionField;
            }
            set
            {
                targetFrameworkVersionField = value;
            }
        }

        public string FileAlignment
        {
            get
            {
                return fileAlignmentField;
            }
            set
            {
                fileAlignmentField = value;
            }
        }

        [XmlElement("Configuration", IsNullable=true)]
        public ProjectPropertyGroupConfiguration[] Configuration
        {
            get
            {
                return configurationField;
            }
            set
            {
                configurationField = value;
            }
        }

        [XmlElement("Platform", IsNullable=true)]
        public ProjectPropertyGroupPlatform[] Platform
        {
            get
            {
                return platformField;
            }
            set
            {
                platformField = value;
            }
        }

        [XmlAttribute]
        public string Condition
        {
            get
            {
                return conditionField;
            }
            set
            {
                conditionField = value;
            }
        }
    }
}
