/*
 * A bounded undo/redo history of whole states, built on two LimitedStacks. The top of the undo
 * stack is always the current state. AddState pushes onto it and clears redo. Undo moves the top
 * to redo and returns the new top, and Redo moves it back.
 */
using System.Collections.Generic;

namespace FenvaLix.SLDEditor.Biz
{
    public class RedoUndoHandler<T>
    {
        private const int DEFAULT_COUNT = 10;
        private LimitedStack<T> _undoStack;
        private LimitedStack<T> _redoStack;

        /// <summary>
        /// Undo needs at least two entries, because the top is the current state and the entry
        /// beneath it is what Undo returns.
        /// </summary>
        public bool IsCanUndo => _undoStack.Count > 1;

        public bool IsCanRedo => _redoStack.Count > 0;

        public RedoUndoHandler() : this(DEFAULT_COUNT)
        {
        }

        public RedoUndoHandler(int count)
        {
            _undoStack = new LimitedStack<T>(count);
            _redoStack = new LimitedStack<T>(count);
        }

        public T Undo()
        {
            var state = _undoStack.Pop();
            _redoStack.Push(state);
            return _undoStack.Peak();
        }

        public T Redo()
        {
            var state = _redoStack.Pop();
            _undoStack.Push(state);

            return _undoStack.Peak();
        }

        public void AddState(T state)
        {
            _undoStack.Push(state);
            _redoStack.Clear();
        }
    }

    public class LimitedStack<T>
    {
        private readonly int CAPACITY;

        public int Count => _data.Count;

        private List<T> _data = new List<T>();

        public LimitedStack(int capacity)
        {
            this.CAPACITY = capacity;
        }

        /// <summary>
        /// Pop and Peak index _data[0], so they throw on an empty stack.
        /// </summary>
        public T Pop()
        {
            var item = _data[0];
            _data.RemoveAt(0);
            return item;
        }

        public void Push(T item)
        {
            // The newest entry goes at index 0. Past capacity, the oldest entry at the end is
            // dropped, so with capacity 10 the eleventh push forgets the first state.
            _data.Insert(0, item);

            if (_data.Count > CAPACITY)
                _data.RemoveAt(_data.Count - 1);
        }

        public T Peak() => _data[0];

        public void Clear() => _data.Clear();
    }
}
