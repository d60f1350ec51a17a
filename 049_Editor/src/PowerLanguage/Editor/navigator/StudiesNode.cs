/*
 * Tree node for the study navigator that carries an icon and a kind: folder, function, indicator
 * or strategy. Static helpers convert between that kind and StudyType in both directions.
 */
using System;
using PowerLanguage.Common;
using System.Drawing; 

namespace PowerLanguage.Editor.navigator {
    class StudiesNode : Aga.Controls.Tree.Node {
        internal enum ModelType { Folder, Function, Indicator, Strategy };
        readonly private ModelType modelType;

        public StudiesNode(string text, Bitmap _icon, ModelType _modelType) 
            : base (text){
            Icon = _icon;
            this.modelType = _modelType;
        }

        /// <summary>
        /// Throws UnknownStudyTypeException for folder nodes, because Folder has no StudyType.
        /// </summary>
        public StudyType Ttype {
            get { return ModelType2TechniqueType(this.modelType); }
        }

        /// <summary>
        /// Any StudyType other than the three listed throws ApplicationException.
        /// </summary>
        static public ModelType TechniqueType2ModelType(StudyType _tt) {
            switch (_tt) {
                case StudyType.Function:  return ModelType.Function;
                case StudyType.Indicator: return ModelType.Indicator;
                case StudyType.Strategy:  return ModelType.Strategy;
                default: throw new ApplicationException();
            }
        }

        static public StudyType ModelType2TechniqueType(ModelType _mt) {
            switch (_mt) {
                case ModelType.Function : return StudyType.Function;
                case ModelType.Indicator: return StudyType.Indicator;
                case ModelType.Strategy : return StudyType.Strategy;
                default: throw new UnknownStudyTypeException();
            }
        }
        /// <summary>
        /// Returns true for every kind except Folder.
        /// </summary>
        static public bool IsTechique(ModelType _mt) {
            return (_mt != ModelType.Folder);
        }

        public Bitmap Icon {get; set;}

        public ModelType ModelNodeType { 
            get { return modelType; }
        }

        static public ModelType NodeType(Aga.Controls.Tree.Node _node) {
            // This is a direct cast, so a node of another type throws InvalidCastException.
            StudiesNode node = (StudiesNode)_node;
            return node.ModelNodeType;
        }
    }
}
