/*
 * Moves the player each frame from a 2D move action and chooses an animation from the current
 * mask, the movement direction and, when idle, the last facing. Animation state changes only when
 * the direction changes, or when MaskComponent calls SetIdleAnimationIfNeeded after a mask switch.
 * An optional exit action quits the application.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField] private float moveSpeed =5f;
    [SerializeField] private InputActionReference moveAction;
    [SerializeField] private InputActionReference exitAction;

    private enum MovementType
    {
        runForward,
        runBack,
        runLeft,
        runRight,
        idle
    }
    MovementType movementType = MovementType.idle;
    private enum IdleDirection
    {
        Forward,
        Back,
        Left,
        Right
    }
    /// <summary>
    /// Holds the facing shown while idle; it is null while running, so running names get no suffix.
    /// </summary>
    private IdleDirection? _idleDirection = IdleDirection.Back;

    private Animator _animator;
    private MaskComponent _maskComponent;
    
    private void OnEnable()
    {
        if (moveAction != null)
        {
            moveAction.action.Enable();
        }
        
        if (exitAction != null)
        {
            exitAction.action.Enable();
            exitAction.action.performed += HandleExitAction;
        }
    }

    private void OnDisable()
    {
        if (moveAction != null)
        {
            moveAction.action.Disable();
        }
        
        if (exitAction != null)
        {
            exitAction.action.performed -= HandleExitAction;
            exitAction.action.Disable();
        }
    }

    void Start()
    {
        _animator = GetComponent<Animator>();
        _maskComponent = GetComponent<MaskComponent>();
    }

    void Update()
    {
        SyncPlayerState();
    }

    private void SyncPlayerState()
    {
        if (moveAction == null) { return; }
        Vector2 moveInput = moveAction.action.ReadValue<Vector2>();
        Vector3 move = new Vector3(moveInput.x, moveInput.y, 0f);
        // Scaling by deltaTime keeps speed per second steady; a zero deltaTime gives zero movement
        // and so reads as idle.
        Vector3 movement = move * (moveSpeed * Time.deltaTime);
        transform.position += movement;
        
        MovementType currentDirection = GetDirection(movement);
        if (movementType != currentDirection)
        {
            if (currentDirection == MovementType.idle)
            {
                // Entering idle keeps the facing of the run it came from; coming from idle keeps
                // the old value.
                _idleDirection = movementType switch
                {
                    MovementType.runForward => IdleDirection.Forward,
                    MovementType.runBack => IdleDirection.Back,
                    MovementType.runLeft => IdleDirection.Left,
                    MovementType.runRight => IdleDirection.Right,
                    _ => _idleDirection
                    
                };
            }
            else
            {
                _idleDirection = null;
            }
            movementType = currentDirection;

            string idleDirectionString = _idleDirection.HasValue ? _idleDirection.Value.ToString() : "";
            // For example, a Chicken mask with idle facing Back plays "ChickenidleBack", and
            // running left plays "ChickenrunLeft".
            string animationName = _maskComponent.CurrentMaskType.ToString() + movementType.ToString() + idleDirectionString;
            _animator.Play(animationName);
        }
    }

    /// <summary>
    /// It rebuilds the same name from the current state, so a new mask shows at once without
    /// waiting for a direction change.
    /// </summary>
    public void SetIdleAnimationIfNeeded()
    {
        string idleDirectionString = _idleDirection.HasValue ? _idleDirection.Value.ToString() : "";
        string animationName = _maskComponent.CurrentMaskType.ToString() + movementType.ToString() + idleDirectionString;
        _animator.Play(animationName);
    }

    private MovementType GetDirection(Vector3 move)
    {
        // Horizontal input wins over vertical, so a diagonal such as (0.7, 0.7) counts as
        // runRight.
        if (move.x != 0)
        {
            return move.x <0? MovementType.runLeft: MovementType.runRight;
        }
        else if (move.y != 0)
        {
            return move.y < 0 ? MovementType.runBack : MovementType.runForward;
        }

        return MovementType.idle;
    }
    
    private void HandleExitAction(InputAction.CallbackContext context)
    {
        QuitGame();
    }
    
    private static void QuitGame()
    {
        // In the editor, Application.Quit does not stop play mode.
        Application.Quit();
    }
}
