/* Stand-in for Windows' User32 under Mono: only LockWindowUpdate, which UserControl1 calls.
   One window can be locked at a time; a lock asked for while another is held fails,
   and a NULL handle releases the lock. */
static void *locked;

int LockWindowUpdate(void *hWndLock)
{
	if (hWndLock == 0)
	{
		locked = 0;
		return 1;
	}
	if (locked != 0)
		return 0;
	locked = hWndLock;
	return 1;
}
