/*
 * Holds a link between two arbitrary objects, fixed when the relation is built, together with two
 * flags that describe it.
 */
using WPFGraph.Interface;

namespace WPFGraph.Model
{
    /// <summary>
    /// 元と先の間の関係を表す
    /// </summary>
    public class Relation : IRelation
    {
        #region メンバ

        /// <summary>
        /// Source and target are assigned only in the constructor and exposed read-only, so a
        /// relation's endpoints cannot change afterwards.
        /// </summary>
        private object _source;
        private object _target;

        #endregion

        #region プロパティ

        /// <summary>
        /// Relationの元
        /// </summary>
        public object Source { get { return _source; } }
        /// <summary>
        /// Relationの先
        /// </summary>
        public object Target { get { return _target; } }
        /// <summary>
        /// 二方向性を示す
        /// </summary>
        public bool IsTwoMode { get; set; }
        /// <summary>
        /// 作成中のリレーションであることを示す
        /// </summary>
        public bool IsAwait { get; private set; }

        #endregion

        #region 生成

        /// <summary>
        /// Both flags default to false; IsAwait can be set only here, while IsTwoMode stays
        /// publicly writable.
        /// </summary>
        public Relation(object source, object target, bool isAwait = false, bool isTwoMode = false)
        {
            _source = source;
            _target = target;
            IsAwait = isAwait;
            IsTwoMode = isTwoMode;
        }

        #endregion
    }
}
