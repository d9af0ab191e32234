// State of PackNet's last request.
public enum PackStatEnum
{
	PACK_STAT_SUCCESS,
	PACK_STAT_WAIT,
	PACK_STAT_ERROR
}
