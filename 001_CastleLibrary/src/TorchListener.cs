/// <summary>
/// When Wrong is called, every torch in lst relights once its timer expires.
/// </summary>
public class TorchListener : Listener<Torch>
{
    protected override void Wrong()
    {
		foreach (Torch t in lst)
			t.Deactivate();
	}
}
