/*
 * Stores one entry of a native ad sequence: an alt flag, an index, and primary and secondary
 * networks chosen from the nested enum, with fixed column widths for display in an Odin Inspector
 * table.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Sirenix.OdinInspector;
using UnityEngine.UI;

namespace BrireLio.EasyMonetizer
{
    [Serializable]
    public struct NativeAdSequence
    {
         [TableColumnWidth(30, Resizable = false)]
        public bool Alt;
        [TableColumnWidth(50, Resizable = false)]
        public int Index;

        [TableColumnWidth(180, Resizable = false)]
        public AdvertType PrimaryNetwork;
        /// <summary>
        /// Unlike the fields above, this column has no fixed width.
        /// </summary>
        public AdvertType SecondaryNetwork;

        public NativeAdSequence(bool alt, int index, AdvertType primaryNetwork, AdvertType secondaryNetwork)
        {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
        /// <summary>
        /// NONE is value zero, so a default-constructed sequence has both networks set to NONE.
        /// </summary>
        public enum AdvertType
        {
            NONE,
            FACEBOOKNATIVEAD
        }
    }
}
