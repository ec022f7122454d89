using UnityEngine.InputSystem;

/// <summary>
/// What the Input System generates from the game's input asset: the Exploration map with its Move
/// value and Attack button.
/// </summary>
public class PlayerInputActions
{
    public ExplorationActions Exploration { get; } = new ExplorationActions();

    public void Enable()
    {
        Exploration.Enable();
    }

    public class ExplorationActions
    {
        public InputAction Move { get; } = new InputAction("Move");
        public InputAction Attack { get; } = new InputAction("Attack");

        public void Enable()
        {
            Move.Enable();
            Attack.Enable();
        }

        public void Disable()
        {
            Move.Disable();
            Attack.Disable();
        }
    }
}
