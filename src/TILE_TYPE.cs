/*
 * Lists every tile kind as one enum whose members take implicit integer values in declaration
 * order, starting with BLOCKING at 0 and FLOOR at 5. The later wall, prop and water groups come
 * after PROP70, so values within a kind are not contiguous.
 */
using UnityEngine;

public enum TILE_TYPE {
    // Type
	BLOCKING, NON_BLOCKING, ENTRANCE, EXIT, UIBG,
    // Floor
    FLOOR,
    // Wall
    WALL01, WALL02, WALL03, WALL04, // Top surface
    WALL06, WALL07, WALL08, WALL09, // Straight surface
    /// <summary>
    /// The wall suffixes skip 05, 10, 15 and 20, both here and in the WALLEND rows.
    /// </summary>
    WALL11, WALL12, WALL13, WALL14, WALL16, WALL17, WALL18, WALL19, // Corners
    // Wall ends
    WALLEND01, WALLEND02, WALLEND03, WALLEND04, // Top surface
    WALLEND06, WALLEND07, WALLEND08, WALLEND09, // Straight surface
    WALLEND11, WALLEND12, WALLEND13, WALLEND14, WALLEND16, WALLEND17, WALLEND18, WALLEND19, // Corners
    // Water
    WATER01, WATER02, WATER03, WATER04, WATER05, WATER06, WATER07, WATER08, WATER09,
    // Props
    PROP01, PROP02, PROP03, PROP04, PROP05, PROP06, PROP07, PROP08, PROP09, PROP10, // .... goes to 100
    PROP11, PROP12, PROP13, PROP14, PROP15, PROP16, PROP17, PROP18, PROP19, PROP20,
    PROP21, PROP22, PROP23, PROP24, PROP25, PROP26, PROP27, PROP28, PROP29, PROP30,
    PROP31, PROP32, PROP33, PROP34, PROP35, PROP36, PROP37, PROP38, PROP39, PROP40,
    PROP41, PROP42, PROP43, PROP44, PROP45, PROP46, PROP47, PROP48, PROP49, PROP50,
    PROP51, PROP52, PROP53, PROP54, PROP55, PROP56, PROP57, PROP58, PROP59, PROP60,
    PROP61, PROP62, PROP63, PROP64, PROP65, PROP66, PROP67, PROP68, PROP69, PROP70,
    // Wall 2
    WALL21, WALL22, WALL23, WALL24, // Top surface
    /// <summary>
    /// Inserting a member anywhere above shifts the integer value of every member after it.
    /// </summary>
    WALL26, WALL27, WALL28, WALL29, // Straight surface
    // Props 2
    PROP71, PROP72, PROP73, PROP74, PROP75, PROP76, PROP77, PROP78, PROP79, PROP80,
    PROP81, PROP82, PROP83, PROP84, PROP85, PROP86, PROP87, PROP88, PROP89, PROP90,
    // Water 2
    WATER10, WATER11, WATER12, WATER13, WATER14, WATER15, WATER16, WATER17, WATER18, WATER19,
    // Props 3
    PROP91, PROP92, PROP93, PROP94, PROP95, PROP96, PROP97, PROP98, PROP99, PROP100,

    // Extra
    NONE,
    /// <summary>
    /// TOTAL equals the number of members declared before it, NONE included, as long as new members
    /// are added above it.
    /// </summary>
    TOTAL,
}
