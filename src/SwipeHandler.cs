using UnityEngine;

/// <summary>
/// Reports horizontal drag distance in world units by raycasting the pointer onto colliders in the
/// masked layer.
/// </summary>
public class SwipeHandler : MonoBehaviour
{
    private Vector3 prevPos;                    //previous position
    protected bool touched;
    public Camera cam;                          //kamera dla rzutowania punktu ekranu na rzeczywista pozycje na scenie
    /// <summary>
    /// Only layer 16 is hit; 1 &lt;&lt; 16 is 65536.
    /// </summary>
    protected int rayMask = 1 << 16; //mask of particular layers called to ray processing

    /// <summary>
    /// Zwraca roznice czy raz do aktualnej pozycji touch'a/mousa.
    /// Nie biorac pod uwage poczatkowej pozycji
    /// </summary>
    public float getMoveX()                 //returns lirunniece difference 
    {
        if (Input.GetMouseButton(0))                        //SWIPE ACTION
        {
            // The first frame of a drag only stores the start point and returns 0, so a new drag
            // never measures from the last drag's end.
            if (!touched)                       //przy pierwszym dotknieciu wyliczam pozycje a nastepnie wychodze zwracajac roznice 0
            { 
                prevPos = getTouchPoint(Input.mousePosition);          //punkt dotyku JEDNORAZOWO
                touched = true;
                return 0;                           //wyjscie awaryjnie zwracajace roznice pozycji 0
            }

            Vector3 touchPos = getTouchPoint(Input.mousePosition);      //roznica pomiedzy pozycja aktulana i poprzednia
            // Delta since the last call, not per second. Called every frame, the results add up to
            // the whole drag. Example: prev x 1.2, now 1.5 gives 0.3.
            float ret = touchPos.x - prevPos.x;
            prevPos = touchPos;                     //ustaiwam pozycje poprzednia jako obecna

            return ret;                             //zwracam roznice w dotknieciu  BEZCZASOWO
        }
        else if(Input.GetMouseButtonUp(0))  //wlaczam reset jesli myszka nie jest wcisnięta ani nie jest dotykiem wcisnięta
        {
            reset();
        }
        return 0;                               //przy nie wcisnietym preycisku / braku dotykiem w obszar jetsem wyjscic z 0
    }

    /// <summary>
    /// Loads input Vector3 position of touch into current game's orthogonal space 
    /// via Raycast
    /// </summary>
    protected Vector3 getTouchPoint(Vector3 mousePos)       //przideiranie 2d tocuh do 3D space position on platform
    {
        Ray touchRay = cam.ScreenPointToRay(mousePos);          //ray for physics casting
        RaycastHit hitPos;

        // Rays reach at most 100 units.
        if (Physics.Raycast(touchRay, out hitPos, 100.0f, rayMask))       //MASK powoduje Ray wpada wyłącznie we własciwe grupy (Platform)
        {
            Debug.Log("Touched: "+hitPos.point);
            return hitPos.point;                    //zwracam spadek ray na platformie
        }
        // A miss keeps the previous point, so a pointer off the platform moves nothing.
        return prevPos;                             //zwracam poprzednia pozycje jesli nastepuje uderzenie nie w platforme (mask powoduje brak trafienia poza platforme)
    }

    /// <summary>
    /// Resetuje stan zmiennych - bo nie ma dotyku
    /// </summary>
    public void reset()                             //resetowanie stanu
    {
        touched = false;
    }

}
