/*
 * Holds one callback with its delay, a caller-updated time and an open flag, and runs the callback
 * through DoInvoke.
 */
using System;

namespace HotFix_Project
{
    public class InvokeData
    {

        Action<System.Object> action = null;
        Action action1 = null;
        public float delay = 0;
        System.Object args = null;
        public bool isOpen = false;
        public float time = 0;

        public InvokeData(Action<System.Object> _action, float _delay, System.Object _args)
        {
            action = _action;
            delay = _delay;
            args = _args;
            isOpen = false;
            time = 0;
        }

        public InvokeData(Action _action, float _delay)
        {
            action1 = _action;
            delay = _delay;
            args = null;
            isOpen = false;
            time = 0;
        }

        public void DoInvoke()
        {
            // The argument form runs only when args is non-null; if this object was built with
            // null args, neither branch fires.
            if (action != null && args != null)
                action(args);
            else if (action1 != null)
                action1();
        }

    }
}
