/*
 * Xcode source-tree values: absolute paths or paths relative to a group or root directory.
 */
using UnityEngine;
using UnityEditor;
using System.Xml.Serialization;
using PlistCS;

namespace UnityEditor.XCodeEditor
{
    public enum TreeEnum
    {
        ABSOLUTE,
        GROUP,
        BUILT_PRODUCTS_DIR,
        DEVELOPER_DIR,
        SDKROOT,
        SOURCE_ROOT
    }
}
