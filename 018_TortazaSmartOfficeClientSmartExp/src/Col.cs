/*
 * Describes one column of an export by its width, its header text and a value type, and turns a
 * type name given as text into that type. Width and Header are plain stored values. GetEnType is
 * static and needs no Col instance, so a caller can convert a type string first and then assign
 * the result to Type.
 */
using System;

namespace Tortaza.SmartOffice.Client.SmartExportPro
{
    internal class Col
    {
        private int _width;
        private string _header;
        private ENType _type;
        public int Width
        {
            get
            {
                return _width;
            }

            set
            {
                _width = value;
            }
        }

        public string Header
        {
            get
            {
                return _header;
            }

            set
            {
                _header = value;
            }
        }

        internal ENType Type
        {
            get
            {
                return _type;
            }

            set
            {
                _type = value;
            }
        }

        /// <summary>
        /// Lowercases the input before matching, so "Date" and "DATE" both give EN_DATE, and any
        /// name not listed falls through to EN_UNKNOWN. A null argument throws at ToLower.
        /// </summary>
        internal static ENType GetEnType(string strType)
        {
            ENType enType = ENType.EN_UNKNOWN;
            strType = strType.ToLower();
            switch (strType)
            {
                case "string":
                    enType = ENType.EN_TEXT;
                    break;

                // Both spellings map to the same member, while "number" below gives a separate
                // one.
                case "numberic":
                case "numeric":
                    enType = ENType.EN_NUMBERIC;
                    break;

                case "number":
                    enType = ENType.EN_NUMBER;
                    break;

                case "currency":
                    enType = ENType.EN_CURRENCY;
                    break;

                case "percentage":
                    enType = ENType.EN_PERCENTAGE;
                    break;

                case "date":
                    enType = ENType.EN_DATE;
                    break;

                case "datetime":
                    enType = ENType.EN_DATETIME;
                    break;

                case "time":
                    enType = ENType.EN_TIME;
                    break;
            }

            return enType;
        }

        /// <summary>
        /// EN_UNKNOWN is 0, so a Col whose Type was never set reads as unknown.
        /// </summary>
        internal enum ENType
        {
            EN_UNKNOWN = 0,
            EN_TEXT = 1,
            EN_NUMBERIC = 2,
            EN_NUMBER = 3,
            EN_CURRENCY = 4,
            EN_PERCENTAGE = 5,
            EN_DATE = 6,
            EN_DATETIME = 7,
            EN_TIME = 8
        }
    }
}
