/*
 * Describes, as an attribute on a class or a property, which items a selection should offer. The
 * filter has three parts: a definition-type filter, a data-type filter, a complexity filter and an
 * optional list of structure names. The parameterless constructor and the property setters let the
 * values be given as named arguments. Equals and GetHashCode compare the four values, so two
 * attributes with the same filter settings count as equal even when they are separate instances.
 */
using System;
using MelveLor.DataAccess;

namespace MelveLor.Internals.DataAccess
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public class ItemSelectionFilterAttribute : Attribute
    {
        private ItemDefinitionTypeFilter _DefinitionType;
        private ItemDataTypeFilter _DataType;
        private ItemComplexityFilter _Complexity;
        private string[] _StructureNames = null;

        /// <summary>
        /// With no arguments, the three enum filters keep their default (zero) values and
        /// StructureNames stays null.
        /// </summary>
        public ItemSelectionFilterAttribute()
        {
        }

        public ItemSelectionFilterAttribute(ItemDefinitionTypeFilter definitionType, ItemDataTypeFilter dataType, ItemComplexityFilter complexity)
        {
            _DefinitionType = definitionType;
            _DataType = dataType;
            _Complexity = complexity;
        }

        public ItemSelectionFilterAttribute(ItemDefinitionTypeFilter definitionType, ItemDataTypeFilter dataType, ItemComplexityFilter complexity, string[] structureNames)
        {
            _DefinitionType = definitionType;
            _DataType = dataType;
            _Complexity = complexity;
            _StructureNames = structureNames;
        }

        public ItemDefinitionTypeFilter DefinitionType
        {
            get
            {
                return _DefinitionType;
            }
            set
            {
                _DefinitionType = value;
            }
        }

        public ItemDataTypeFilter DataType
        {
            get
            {
                return _DataType;
            }
            set
            {
                _DataType = value;
            }
        }

        public ItemComplexityFilter Complexity
        {
            get
            {
                return _Complexity;
            }
            set
            {
               _Complexity = value;
            }
        }

        public string[] StructureNames
        {
            get 
            {
                return _StructureNames;
            }
            set
            {
                _StructureNames = value;
            }
        }


        /// <summary>
        /// First checks for the same reference, then a null or foreign type. After that it compares
        /// the three enums and finally the structure-name arrays.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == this) return true;

            ItemSelectionFilterAttribute other = obj as ItemSelectionFilterAttribute;

            if (other == null)
                return false;

            if (other._DefinitionType != this._DefinitionType)
                return false;

            if (other._DataType != this._DataType)
                return false;

            if (other._Complexity != this._Complexity)
                return false;

            // Two null name lists are equal. Once the enums match, this ends the comparison with
            // true.
            if ( other._StructureNames == null && this._StructureNames == null )
                return true;

            // If both lists are present, they must have the same length and hold the same strings
            // in the same order; string != compares the contents. If only one list is null, the
            // attributes are unequal.
            if (other._StructureNames != null && this._StructureNames != null)
            {
                if (other._StructureNames.Length != this._StructureNames.Length) return false;

                for (int i = 0; i < this._StructureNames.Length; i++)
                {
                    if (other._StructureNames[i] != this._StructureNames[i]) return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // XORs the hashes of the three enums and of each structure name, so the order of the
            // names does not change the hash. This stays consistent with Equals, which needs the
            // same names in the same order.
            int hash = this._DefinitionType.GetHashCode() ^ this._DataType.GetHashCode() ^ this._Complexity.GetHashCode();

            if (_StructureNames != null)
            {
                for (int i = 0; i < this._StructureNames.Length; i++)
                {
                    hash = hash ^ this._StructureNames[i].GetHashCode();
                }
            }

            return hash;
        }

    }
}
