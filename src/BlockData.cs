/// <summary>
/// Groups a BlockEditor block type with its Unity GameObject and an armor flag.
/// </summary>
public class BlockData
{
	public BlockEditor.BLOCK_TYPE selectedBlockType;
	public UnityEngine.GameObject blockObj;
	public bool isArmor;
}
