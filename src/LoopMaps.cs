using UnityEngine;


public class LoopMaps : MonoBehaviour {
	
	public GameObject Character;//Lay doi tuong chinh la nhan vat
	public float Z_lenght = 400f;//chinh khong gian xuat hien map sau moi ban map
	
	void Start () {

        //Kiem tra toa do nhan vat tren GameObject
        Character =GameObject.FindGameObjectWithTag("player");
	}
	
	void Update () {

		//Toa do Z_leght dat thanh map-lenght => xet vi tri cua nhan vat
        //Character.transform.position.z (ban map khong di chuyen)

		if(Character.transform.position.z - Z_lenght > gameObject.transform.position.z){

			//Vi tri cua mau map moi se cach map hien tai 1 khoang = 2 lenght x 2.
			//Nhan vat di chuyen ben trai di chuyen tu -z sang +z
			gameObject.transform.position+= new Vector3(0,0,Z_lenght*2);
		}
	}
}
