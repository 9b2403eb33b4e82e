/// <summary>
/// Emitter's gun states: NULL idle, EMITING firing while held, LOADING reloading.
/// </summary>
public enum EmitterState
{
	NULL,
	EMITING,
	LOADING
}
