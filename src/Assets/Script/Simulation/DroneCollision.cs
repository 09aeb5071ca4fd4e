/*
 * Turns the drone's Unity physics contacts into game events on the assigned SimulationManager,
 * chosen by the other collider's tag. Trigger entry handles pickups, the target and the black
 * ball. Solid collisions report crashes. Staying inside a landing zone repeatedly asks the manager
 * to change the landing point. _simulationManager must be set before any contact, since every
 * branch dereferences it.
 */
using UnityEngine;

public class DroneCollision : MonoBehaviour 
{
	public SimulationManager	_simulationManager;
	
	/// <summary>
	/// Tags are tested in order and only the first match acts; an unmatched tag does nothing. Most
	/// pickups are deactivated rather than destroyed, so they stay in the scene, inactive.
	/// </summary>
	void OnTriggerEnter( Collider other )
	{
		if( other.tag == "TargetBall" )
		{
			_simulationManager.ContactTarget();
		}
		else if( other.tag == "GameBall1" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetBall_1();
		}
		else if( other.tag == "GameNum1" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetNumber( 1 );
		}
		else if( other.tag == "GameNum2" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetNumber( 2 );
		}
		else if( other.tag == "GameNum3" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetNumber( 3 );
		}
		else if( other.tag == "GameNum4" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetNumber( 4 );
		}
		else if( other.tag == "Bullet" )
		{
			other.gameObject.SetActive( false );
			_simulationManager.GetBullet( other.gameObject );
		}
		else if( other.tag == "BlackBall" )
		{
			// The black ball ends game 3. It is destroyed rather than hidden, the bullet label is
			// reset to "0", and all seven drone renderers take _matDroneBlack.
			_simulationManager._bIsGame3Over = true;
			_simulationManager._audWet.Play();
			Destroy( other.gameObject );
			_simulationManager._lblGame3GetBullet.text = "0";
			_simulationManager._Each_SimDrone1._mrDroneBody.material 		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneCross1.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneCross2.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneMotor1.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneMotor2.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneMotor3.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			_simulationManager._Each_SimDrone1._mrDroneMotor4.material		= _simulationManager._Each_SimDrone1._matDroneBlack;
			
			// The ink overlay appears only in drone view; other view modes show just the blackened
			// drone.
			if( _simulationManager._eViewMode == EViewMode.DRONE )
				_simulationManager._goViewB_Ink.SetActive( true );	
		}
		else if( other.tag == "YellowBall" )
		{
			_simulationManager.Get_YellowBall();
			other.gameObject.SetActive( false );
		}
	}
	
	void OnCollisionEnter( Collision collision )
	{
		// Only non-trigger contacts arrive here, so touching a GameObject-tagged collider counts
		// as a crash.
		if( collision.transform.tag == "GameObject" )
		{
			_simulationManager.CrashObject();
		}
	}
	
	/// <summary>
	/// OnTriggerStay fires every physics step while the drone overlaps, so ChangeLandingPoint is
	/// called repeatedly, not once.
	/// </summary>
	void OnTriggerStay( Collider other )
	{
		if( other.tag == "LandingPoint" )
		{
			_simulationManager.ChangeLandingPoint();
		}
	}
}
